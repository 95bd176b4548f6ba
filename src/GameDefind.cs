/*
 * Static tuning values and strings for the rating dialog.
 */
using UnityEngine;

public static class GameDefind
{
    /// <summary>
    /// Uniform scale against a 1080x1920 reference, taken from the tighter axis: a 1440x1920 screen
    /// gives min(1.333, 1) = 1. It is computed once, when the class is first used.
    /// </summary>
    public static float AutoFitScreen = Mathf.Min(Screen.width / 1080f, Screen.height / 1920f);
    public static float DJApperaPro = 0.03f;
    public static int ProNum = -1;
    public static int FiveLineCanDropCards = 3;
    public static int FourLineCanDropCards = 5;
  

    public static int ExperienceMup = 1;

    public static string RateTitle = "评价";

    public static string RateContent = "玩的怎么样？给个评价吧";
    public static string RateSuccess = "OK";
    public static string RateFail = "NO";

    public static string PJSuccess = "评价成功";

   public  static int OutIrateCount = 5;
    public static int NormalGameTime = 5;
    public static int DifficultGameTime = 2;

}
