/*
 * Singleton that runs a round. Init clears names, lists and counters, rebuilds the scene and
 * spawns the player with one follower animal; StartGame opens the scene and, in Classic mode,
 * spawns a ring of frozen AI balls; GameStart enables them and attaches controllers. allBall holds
 * every live ball and enemys the non-player ones, and OnDestroyBall, set as each ball's OnDeath,
 * keeps both current and raises gameOver when the player dies. GameEnd detaches controllers, and
 * NextLevel raises the level and replays the setup in order.
 */
using DG.Tweening;
using FixMath.NET;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal class GameMain : MonoBehaviour
{
    public enum GameResult
    {
        None,
        Win,
        Lose,
    }
    static GameMain instance;
    public static GameMain Instance
    {
        get { return instance; }
    }
    int gameDeadNum;
    internal int GameDeadNum
    {
        get { return gameDeadNum; }
        set { gameDeadNum = value; }
    }
    GameResult result;
    internal GameResult Result
    {
        get { return result; }
        set { result = value; }
    }
    public List<Ball> enemys = new List<Ball>();
    public List<Ball> allBall = new List<Ball>();
    internal GameEvent gameOver;


    [SerializeField] Camera camera;
    public Camera Camera
    {
        get { return camera; }
    }
    public int tempRank = 1;
    public string PlayerName = "玩家";
    public SceneManager sceneManager;
    public float ratio;
    internal int playerKillCount = 0;

    internal int level;
    internal int EnemyCount;
    private bool ifAppear = true;
    float angle;
    /// <summary>
    /// Only the first instance becomes the singleton; later ones leave it unchanged.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

    }
    public void Init()
    {
        NameManager.Instance.NameList.Clear();
        ModelSkinManager.Instance.Init();
        UpLevelManager.Instance.Init();
        allBall.Clear();
        enemys.Clear();
        GameDeadNum = 0;
        aiScore = 0;
        playerKillCount = 0;
        sceneManager.NewScene(true);
        NewPlayer();
    }
    internal void StartGame()
    {
        sceneManager.StartScene();
        switch (GameSave.Instance.GameModel)
        {
            case PlayModel.Classic:
                NewAI();
                Analyzed.Instance().InitAIBall(allBall);
                break;
            case PlayModel.Solo:
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Summed over every live ball on each read.
    /// </summary>
    public float AllBallScore
    {
        get
        {
            float num = 0;
            foreach (var item in allBall)
            {
                num += item.Score;
            }

            return num;
        }
    }

    Ball player;
    /// <summary>
    /// Replacing the player first detaches the controller from the outgoing ball's movement.
    /// </summary>
    internal Ball Player { get => player; set
        {
            if (player != null)
            {
                player.Movement.Controller = null;
            }
            player = value;
        }
    }
    internal void NewPlayer()
    {
        // Spawn point (150, 200, 150), the same centre the AI ring uses.
        Vector3 pos = (Vector3.forward + Vector3.right) * 150f + Vector3.up * 200;
        Player = PlayerManager.Instance.Creat(0, pos, Vector3.zero);

        Player.KillEnemy = PlayerKillEnemy;
        Player.BodyModelId = 0;
        ModelSkinManager.Instance.ChangeModel(GameSave.Instance.ModelId, Player.MF, Player.MR);
        ModelSkinManager.Instance.ChangeChassis(GameSave.Instance.ChassisId, Player.Chassis,Player.Arrow);
        NewOneAnimals(Player);
        Player.Init();
        Player.gameObject.SetActive(true);
        allBall.Add(Player);
        Player.OnDeath = OnDestroyBall;

        NameManager.Instance.AddNameTitle(Player);

        CameraMove.Instance.SetTarget(Player);
    }


    float radius = 40f;//生成半径
    private void NewOneAnimals(Ball player)
    {
        player.AddFollower(AnimalsManager.Instance.Creat(player.transform.position, Vector3.zero));
    }
    void PlayerDeath(Ball t)
    {
        if (gameOver != null)
            gameOver();
    }
    void PlayerKillEnemy(int killcount)
    {
        playerKillCount = killcount;
        UI_GamePlay.instance.Killtip(playerKillCount);

    }

    void NewAI()
    {
        // Integer Random.Range excludes its max, so level 1 always gives 6 enemies and level n
        // gives 6 to 5+n, capped at 25.
        EnemyCount = UnityEngine.Random.Range(6, 6 + level);
        EnemyCount = Mathf.Min(25, EnemyCount);
        Vector3 center = (Vector3.right + Vector3.forward) * 150f + Vector3.up * 200;
        for (int i = 0; i < EnemyCount; i++)
        {
            // Degrees are 360*i/EnemyCount with integer division, converted with 3.14 for pi; e.g.
            // 6 enemies sit 60 degrees apart on a 40-unit circle.
            float x = center.x + radius * Mathf.Cos(360 * i / EnemyCount * 3.14f / 180);
            float z = center.z + radius * Mathf.Sin(360 * i / EnemyCount * 3.14f / 180);
            Ball target = EnemyManager.Instance.Creat(0, new Vector3(x, 200, z), Vector3.zero);

            enemys.Add(target);
            allBall.Add(target);
            // AI stay frozen until GameStart enables their movement.
            target.Movement.enabled = false;
            target.OnDeath = OnDestroyBall;
            target.Score = 0;
            ModelSkinManager.Instance.ChangeModel(ModelSkinManager.Instance.GetModelId(false), target.MF, target.MR);
            ModelSkinManager.Instance.ChangeChassis(ModelSkinManager.Instance.GetChassisId(), target.Chassis,target.Arrow);
            NameManager.Instance.AddNameTitle(target);
            NewOneAnimals(target);
        }
        
        // Indicator visibility is decided once from the player and applied to each enemy.
        ifAppear = MonsterIndicator.Instance.OnStartPlayer(Player.transform);
        for (int i = 0; i < Instance.enemys.Count; i++)
        {

            MonsterIndicator.Instance.OnScreen(ifAppear,Instance.enemys[i]);
        }


    }
    public void GameStart()
    {
        

        for (int i = 0; i < enemys.Count; i++)
        {
            enemys[i].Movement.enabled = true;
            enemys[i].Movement.Controller = enemys[i].GetComponent<AIController>();
        }
        // Player input comes from the shared Joystick instance.
        Player.Movement.Controller = Joystick.Instance;
    }

    private void Update()
    {
    }
    void OnDestroyBall(Ball ball)
    {
        allBall.Remove(ball);
        // Enemy deaths only leave the lists; the player's death raises gameOver and clears Player,
        // whose setter also nulls the old controller.
        if (ball != Player)
        {
            enemys.Remove(ball);
        }
        else
        {
            PlayerDeath(ball);
            Player.Movement.Controller = null;
            Player = null;
        }
    }
  
    public void NewGame()
    {
        level = 1;
        Init();
    }

    public void GameEnd()
    {
        // Controller is detached only when the player object is still active.
        if (Player.gameObject.activeInHierarchy)
        {
            Player.Movement.Controller = null;
        }
        for (int i = 0; i < enemys.Count; i++)
        {
            enemys[i].Movement.enabled = false;
            ((AIController)enemys[i].Movement.Controller).Enable = false;
            enemys[i].Movement.Controller = null;
        }
        ifAppear = false;
    }

    public void NextLevel()
    {
        level += 1;
        // Order matters: Init rebuilds the player and targets the camera, StartGame spawns AI,
        // Reset snaps the camera to the new player, then GameStart hands out controllers.
        Init();
        StartGame();
        CameraMove.Instance.Reset();
        GameStart();
    }
    float aiScore = 0;
}
