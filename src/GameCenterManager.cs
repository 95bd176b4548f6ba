/*
 * Wraps Unity's Social API for leaderboards and achievements behind a lazily created singleton.
 * The first read of Instance builds one BoardInfo per leaderboard id and starts authentication.
 * HandleAuthenticated then stores the result, fires any pending init callback and loads both
 * boards, and their load callbacks copy the local user's score and rank into boardInfos.
 * ReportScore sends a score to one of the two boards; its completion handler tells the caller and
 * then reloads that board so the cached values follow the new score. Only one score callback is
 * kept at a time, in a field that both report handlers read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class GameCenterManager
{
    static GameCenterManager _instance;
    public static GameCenterManager Instance
    {
        get {
            // Init runs only on the first read, since _instance is non-null afterwards; it is
            // called after the assignment, so the object is already the stored instance when
            // authentication starts.
            if (_instance == null)
            {
                _instance = new GameCenterManager();
                _instance.Init();
            }
            return _instance;
        }
    }

    private void Init()
    {
        boardInfos = new List<BoardInfo>();
        // boardInfos keeps the order of LeaderboardId, and later code relies on index 0 and 1
        // matching LeaderboardId[0] and LeaderboardId[1].
        for (int i =0; i < LeaderboardId.Length; i++)
        {
            BoardInfo info = new BoardInfo();
            info.LeaderboardId = LeaderboardId[i];
            boardInfos.Add(info);
        }
        // Authentication completes asynchronously, and its result arrives in HandleAuthenticated.
        Social.localUser.Authenticate(HandleAuthenticated);
    }
    public class BoardInfo
    {
        public string LeaderboardId;
        public long localScore;
        public long maxScore;
        public int rank;
        public ILeaderboard leaderBoard;
        /// <summary>
        /// 拉取指定排行榜的信息
        /// </summary>
        public void Update()
        {
            // Reads the local user's entry from a board that has finished loading; it is called
            // only from the LoadScores success handlers below.
            localScore = leaderBoard.localUserScore.value;
            rank = leaderBoard.localUserScore.rank;
        }
    }

    private GameCenterSign signCallBack;
    private UploadLeaderboard uploadScoreCallback;
    private UploadAchievement upLoadEventCallBack;
    private bool GameCenterState = false;        //判断登录状态：true进行了 false未进行登录（失败）
    private string userInfo;
    public List<BoardInfo> boardInfos;


    /// <summary>
    /// Holds a callback registered before authentication finishes; it is cleared once it has been
    /// called with true.
    /// </summary>
    GameCenterSign InitCallback;
    /// <summary>
    /// 排行榜ID
    /// </summary>
    public string[] LeaderboardId=new string[2] { "BestScore_2048ZP2","BestScore_2048ZP"};


    private GameCenterManager()
    {
    }

    /// <summary>
    /// 初始化成功后的回调
    /// </summary>
    /// <param name="cb"></param>
    public void SetGameCenterInitCallBack(GameCenterSign cb)
    {
        InitCallback = cb;
        // If authentication has already succeeded, the callback runs at once with true and is not
        // kept; otherwise it waits for HandleAuthenticated.
        if (GameCenterState)
        {
            cb(GameCenterState);
            InitCallback = null;
        }
    }

    /// <summary>
    /// 认证成功后的回调
    /// </summary>
    /// <param name="success"></param>
    private void HandleAuthenticated(bool success)
    {
        GameCenterState = success;
        Debug.Log("*** HandleAuthenticated: success = " + success);
        if (success)
        {
            userInfo = "Username: " + Social.localUser.userName +
            "\nUser ID: " + Social.localUser.id +
            "\nIsUnderage: " + Social.localUser.underage;
            Debug.Log("gamecenter初始化成功");
            Debug.Log(userInfo);
            if (InitCallback != null)
            {
                InitCallback(true);
                InitCallback = null;
            }
            //初始化第一次实时信息
            boardInfos[0].leaderBoard= Social.CreateLeaderboard();
            // A fresh leaderboard needs its id set before LoadScores, because the id selects which
            // board is fetched.
            boardInfos[0].leaderBoard.id = boardInfos[0].LeaderboardId;
            boardInfos[0].leaderBoard.LoadScores(HandLoadleLeaderboard0);
            //初始化第二次实时信息
            boardInfos[1].leaderBoard=Social.CreateLeaderboard();
            boardInfos[1].leaderBoard.id = boardInfos[1].LeaderboardId;
            boardInfos[1].leaderBoard.LoadScores(HandLoadleLeaderboard1);
        }
        else
        {
            // On failure the pending callback is called with false.
            if (InitCallback != null)
                InitCallback(false);
            Debug.Log("gamecenter初始化失败");
        }
    }

    /// <summary>
    /// 刷新本地数据
    /// </summary>
    /// <param name="isbool"></param>
    public void HandLoadleLeaderboard0(bool isbool)
    {
        // A failed load leaves localScore and rank at their previous values.
        if (isbool)
            boardInfos[0].Update();
    }
    /// <summary>
    /// 刷新本地数据
    /// </summary>
    /// <param name="isbool"></param>
    public void HandLoadleLeaderboard1(bool isbool)
    {
        if (isbool)
            boardInfos[1].Update();
    }
    /// <summary>
    /// 游戏成就界面
    /// </summary>
    public void ShowAchievementsUI()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// 显示排行榜的UI
    /// </summary>
    public void ShowLeaderboardUI()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }
    /// <summary>
    /// 上报分数
    /// </summary>
    /// <param name="Score"></param>
    /// <param name="UploadCallback"></param>
    public void ReportScore(int Score,string id,UploadLeaderboard UploadCallback)
    {
        // The callback is stored rather than passed on, because Social.ReportScore completes
        // through HandleScoreReported0 or HandleScoreReported1, which both read this field.
        uploadScoreCallback = UploadCallback;

        // Without authentication the caller gets false at once and nothing is sent. Any id other
        // than LeaderboardId[0] goes to the second handler, which refreshes boardInfos[1].
        if (!Social.localUser.authenticated)
            uploadScoreCallback(false);
        else if (id == LeaderboardId[0])
            Social.ReportScore(Score, id, HandleScoreReported0);
        else
            Social.ReportScore(Score, id, HandleScoreReported1);
    }
    /// <summary>
    /// 上报分数后的回调
    /// </summary>
    /// <param name="success"></param>
    void HandleScoreReported0(bool success)
    {
        Debug.Log("*** HandleScoreReported: success = " + success);
        if (success)
        {
            uploadScoreCallback(true);
            //重新刷新本地数据
            boardInfos[0].leaderBoard = Social.CreateLeaderboard();
            boardInfos[0].leaderBoard.id = LeaderboardId[0];
            boardInfos[0].leaderBoard.LoadScores(HandLoadleLeaderboard0);

        }
        else
            uploadScoreCallback(false);
    }
    void HandleScoreReported1(bool success)
    {
        Debug.Log("*** HandleScoreReported: success = " + success);
        if (success)
        {
            uploadScoreCallback(true);
            //重新刷新本地数据
            boardInfos[1].leaderBoard = Social.CreateLeaderboard();
            boardInfos[1].leaderBoard.id = LeaderboardId[1];
            boardInfos[1].leaderBoard.LoadScores(HandLoadleLeaderboard1);
        }
        else
        {
            uploadScoreCallback(false);
        }
    }
    /// <summary>
    /// 上传成就进度
    /// </summary>
    /// <param name="number">完成的数量</param>
    /// <param name="id">成就ID</param>
    public void ReportProgress(int number, string id)
    {
        // When the user is not authenticated, the progress is dropped and no callback runs.
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(id, number, HandleProgressReported);
        }
    }
    private void HandleProgressReported(bool success)
    {
        Debug.Log("*** HandleProgressReported: success = " + success);
        // With no callback registered, the result is only logged.
        if (upLoadEventCallBack == null)
            return;
        if (success)
            upLoadEventCallBack(true);
        else
            upLoadEventCallBack(false);
    }
    private void HandleFriendsLoaded(bool success)
    {
        Debug.Log("*** HandleFriendsLoaded: success = " + success);
        foreach (var friend in Social.localUser.friends)
        {
            Debug.Log("* friend = " + friend);
        }
    }
    private void HandleAchievementsLoaded(IAchievement[] achievements)
    {
        Debug.Log("* HandleAchievementsLoaded");
        foreach (var achievement in achievements)
        {
            Debug.Log("* achievement = " + achievement);
        }
    }

    private void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
    {
        Debug.Log("*** HandleAchievementDescriptionsLoaded");
        foreach (var achievementDescription in achievementDescriptions)
        {
            Debug.Log("* achievementDescription = " + achievementDescription);
        }
    }
}
