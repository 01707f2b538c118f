/*
 * Lazy singleton wrapping Unity's Social API for sign-in, one leaderboard and achievement
 * progress. The first Instance access authenticates the local user; on success it records profile
 * text, fires any waiting init callback and loads the leaderboard to cache the user's rank and
 * score and the top score. ReportScore forwards a score and, after a successful upload, reloads
 * the leaderboard so the cached values refresh. The UI, score and progress calls check the user's
 * authenticated flag first, and results come back through stored delegates.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterManager
{

    private static GameCenterManager _instance;
    GameCenterSign signCallBack;
    UploadLeaderboard uploadScoreCallback;
    UploadAchievement upLoadEventCallBack;
    bool GameCenterState = false;
    string userInfo;
  
    long localScore;
    long maxScore;
    int rank;
    ILeaderboard leaderboard;
    string LeaderboardId = "BestScore_BlackHole";
    public static GameCenterManager Instance
    {
        get {
            // Init runs after the field is assigned, so code reading Instance during
            // authentication gets this object instead of creating another.
            if (_instance == null)
            {
                _instance = new GameCenterManager();
                _instance.Init();
            }
            return _instance; }
    }

    public long LocalScore
    {
        get { return localScore; }
    }

    public long MaxScore
    {
        get { return maxScore; }
    }

 

    public int Rank { get { return rank; } }
    GameCenterManager() { }


    void Init()
    {
        Social.localUser.Authenticate(HandleAuthenticated);
    }


    GameCenterSign InitCallback;
    /// <summary>
    /// If sign-in already succeeded, the callback fires at once and is dropped; otherwise it waits
    /// for HandleAuthenticated, and a later call replaces a pending one.
    /// </summary>
    public void SetGameCenterInitCallBack(GameCenterSign cb)
    {
        InitCallback = cb;

        if (GameCenterState)
        {
            cb(GameCenterState);
            InitCallback = null;
        }
    }
    void HandleAuthenticated(bool success)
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
            // Cleared after the success call so it fires at most once.
            if (InitCallback != null)
            {
                InitCallback(true);
                InitCallback = null;
            }

           
                leaderboard = Social.CreateLeaderboard();
                leaderboard.id = LeaderboardId;
                leaderboard.LoadScores(HandleLeaderboardLoaded);
        
        }
        else
        {

            // Failure reports false to the waiting callback and leaves it assigned.
            if (InitCallback != null)
            {
                InitCallback(false);
            }
            Debug.Log("gamecenter初始化失败");
        }
    }

    public void HandleLeaderboardLoaded(bool success) {
        if (success)
        {
            // Cached values change only on a successful load; a failed load keeps the previous
            // ones.
            rank = leaderboard.localUserScore.rank;
            localScore = leaderboard.localUserScore.value;
            // scores[0] is the top entry; an empty board has none and keeps 0.
            maxScore = leaderboard.scores.Length > 0 ? leaderboard.scores[0].value : 0;
        }

    }



 



    public void ShowAchievementsUI()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }
    public void ShowLeaderboardUI()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }


    public void ReportScore(int Score, UploadLeaderboard UploadCallback)
    {
        // Only the latest callback is stored, so overlapping reports all answer through the last
        // one passed.
        uploadScoreCallback = UploadCallback;
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(Score, LeaderboardId, HandleScoreReported);
        }
        else
        {
            // Unauthenticated calls fail synchronously, before ReportScore returns.
            uploadScoreCallback(false);
        }

    }

    void HandleScoreReported(bool success)
    {
        Debug.Log("*** HandleScoreReported: success = " + success);

        if (success)
        {
            uploadScoreCallback(true);
            // A fresh leaderboard object is loaded so rank and scores reflect the new upload.
            leaderboard = Social.CreateLeaderboard();
            leaderboard.id = LeaderboardId;
            leaderboard.LoadScores(HandleLeaderboardLoaded);
        }
        else
        {
            uploadScoreCallback(false);
        }
    }

    public void ReportProgress(int number,string id)
    {
        if (Social.localUser.authenticated)
        {
            // number is passed as the progress value for the achievement id.
            Social.ReportProgress(id, number, HandleProgressReported);
        }
    }

    
    void HandleProgressReported (bool success)
    {
        Debug.Log("*** HandleProgressReported: success = " + success);
        // Without a registered callback the result is only logged.
        if (upLoadEventCallBack == null)
        {
            return;
        }
        if (success)
        {
            upLoadEventCallBack(true);
        }
        else
        {
            upLoadEventCallBack(false);
        }
    }

    void HandleFriendsLoaded(bool success)
	{
		Debug.Log("*** HandleFriendsLoaded: success = " + success);
		foreach (IUserProfile friend in Social.localUser.friends) {
          Debug.Log("* friend = " + friend);
        }
	}

    void HandleAchievementsLoaded(IAchievement[] achievements)
    {
        Debug.Log("* HandleAchievementsLoaded");
        foreach (IAchievement achievement in achievements) {
          Debug.Log("* achievement = " + achievement);
        }
    }

    void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
    {
        Debug.Log("*** HandleAchievementDescriptionsLoaded");
        foreach (IAchievementDescription achievementDescription in achievementDescriptions) {
          Debug.Log("* achievementDescription = " + achievementDescription);
        }
    }
}
