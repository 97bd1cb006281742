/*
 * Holds the fixed stats and organism setup for each playable character, looked up by index through
 * the shared instance.
 */
using UnityEngine;

public class ProtagonistController
{
    public static ProtagonistController instance = new ProtagonistController();

    /// <summary>
    /// ProtagonistCtrl.Awake always loads index 0, the Acid entry.
    /// </summary>
    private ProtagonistDatabase[] Data = new ProtagonistDatabase[2]
    {
        new ProtagonistDatabase(){ protagonist = eProtagonist.Acid, protagonistData = new ProtagonistData(){ hp = 10, atk=3, move = 0, skill1 = 2}, organismData = new OrganismData(){ bullet = eBullet.General, eBullet = eBullet.General, bulletEffectPos = new Vector3(0, 1.55f), } },
        new ProtagonistDatabase(){ protagonist = eProtagonist.Meal, protagonistData = new ProtagonistData(){ hp = 30, atk=3, move = 0, skill1 = 1}, organismData = new OrganismData(){ bullet = eBullet.Laser, eBullet = eBullet.Laser, } },
    };

    public ProtagonistDatabase GetData(int index)
    {
        return Data[index];
    }
   
}
