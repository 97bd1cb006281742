/*
 * Serves fixed stats for one protagonist (camp 0, 35 hp, 3 atk) from a static table; GetData
 * accepts only index 0.
 */
using UnityEngine;

public class ProtagonistController
{
    public static ProtagonistController instance = new ProtagonistController();

    ProtagonistDatabase[] Data = new ProtagonistDatabase[]{
        //紅色主角
        new ProtagonistDatabase(){ organismData = new OrganismData{name ="紅髮主角", camp = 0, hp = 35, atk = 3, deathNb = 1 },  protagonistData = new ProtagonistData{} },
    };


    public ProtagonistController()
    {
        
    }

    public ProtagonistDatabase GetData(int index)
    {
        return Data[index];
    }
}
