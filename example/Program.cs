// The start of the game on the engine stand-in: registers the scenes and prefabs, loads "Login", runs a second,
// then reads one command a line until the input ends or the game quits.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Commands.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot run \"{0}\": {1}", line, e.Message);
            }
        }
    }

    /// <summary>Registers the scenes and prefabs, loads "Login" and runs the first second: sign-in, cloud save, Main.</summary>
    public static void Start()
    {
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
        Engine.Run(1);
    }
}

/// <summary>
/// The typed commands: wait S, key K down|up, click NAME, press NAME, release NAME, slide NAME V,
/// send NAME METHOD [ARG], show.
/// </summary>
public static class Commands
{
    public static void Execute(string line)
    {
        string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (!new string[] { "wait", "key", "show", "click", "press", "release", "slide", "send" }.Contains(words[0]))
        {
            Console.WriteLine("unknown command: " + words[0]);
            return;
        }
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1]));
                return;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                if (words[2] == "down") Engine.KeyDown(key);
                else Engine.KeyUp(key);
                return;
            case "show":
                Console.Write(Engine.Screen());
                return;
        }
        if (target == null)
        {
            Console.WriteLine("no active object named " + (words.Length > 1 ? words[1] : "(none)"));
            return;
        }
        Button button = target.GetComponent<Button>();
        EventTrigger trigger = target.GetComponent<EventTrigger>();
        Slider slider = target.GetComponent<Slider>();
        switch (words[0])
        {
            case "click":
                if (button == null || !button.interactable) Console.WriteLine(words[1] + " is not an interactable button");
                else button.onClick.Invoke();
                break;
            case "press":
            case "release":
                EventTriggerType type = words[0] == "press" ? EventTriggerType.PointerDown : EventTriggerType.PointerUp;
                if (trigger == null)
                {
                    Console.WriteLine(words[1] + " has no event trigger");
                    break;
                }
                foreach (EventTrigger.Entry entry in trigger.triggers.Where(entry => entry.eventID == type))
                {
                    entry.callback.Invoke(new BaseEventData());
                }
                break;
            case "slide":
                if (slider == null) Console.WriteLine(words[1] + " is not a slider");
                else slider.value = float.Parse(words[2]);
                break;
            case "send":
                target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
        }
    }
}
