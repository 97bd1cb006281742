/*
 * Holds a static table of 30 achievement strings, laid out as six groups of four empty entries
 * followed by one ID, one group per commented section.
 */
using UnityEngine;

public class AchievementRecord
{
    public static string[] Data = new string[]
    {
        //劇情模式1-1

        "", "", "", "",
        "YOUR_ACHIEVEMENT_STORY_1_1_ID",
        //1-2
        "", "", "", "",
        "YOUR_ACHIEVEMENT_STORY_1_2_ID",
        //1-3
        "", "", "", "",
        "YOUR_ACHIEVEMENT_STORY_1_3_ID",
        //1-4
        "", "", "", "",
        "YOUR_ACHIEVEMENT_STORY_1_4_ID",
        //1-5
        "", "", "", "",
        "YOUR_ACHIEVEMENT_STORY_1_5_ID",
        //1-6
        "", "", "", "",
        "YOUR_ACHIEVEMENT_STORY_1_6_ID",
    };


}
