using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State shared by the menus and the courses of a run.
/// </summary>
public static class Globals
{
    public static string currentLevel;
    public static int currentCharacterSet;
    /// <summary>
    /// Scene path of the level select on show, such as "Scenes/Easylevelselect".
    /// </summary>
    public static string currentLevelSelect;

    /// <summary>
    /// Character prefabs in run order.
    /// </summary>
    public static List<GameObject> characters = new List<GameObject>();
    public static int nextChar;
    public static string firstCourse;
    public static string currentCourse;
    public static bool practiceMode;

    public static GameObject pauseScreen;
    public static GameObject timerDisplay;
    public static bool paused;

    public static float timer;
    public static float courseTimer;
    public static bool recordAchieved;
    public static bool courseRecordAchieved;
}
