/*
 * Scores what an AI ball should chase or flee. `Watched` sorts the other balls within range into
 * prey and threats by level and gathers disabled followers as food. `Analyze` then gives each
 * candidate a score of level gap divided by distance and returns one list ordered from highest
 * score down. `InitAIBall` must supply the ball list first, because `Watched` iterates whatever
 * list it holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class Analyzed
{
    GameMain main;

    private static Analyzed _instance;
    private Analyzed() { 
    }
    public static Analyzed Instance()
    {
        if (_instance == null)
        {
            _instance = new Analyzed();
        }
        return _instance;
    }

    float RadiusGradeScale =  ApplicationMain.Instance.RadiusGradeScale;

    List<Ball> AllBall = new List<Ball>();
    /// <summary>
    /// Stores the caller's list itself, so balls the caller later adds or removes are seen by the
    /// next `Watched` call.
    /// </summary>
    internal void InitAIBall(List<Ball> aiBalls)
    {
        AllBall = aiBalls;
    }
    /// <summary>
    /// 观测Ball ball周围的情况,
    /// </summary>
    internal List<AnalyzePoint> Watched(Ball ball,float distance)
    {
        // Only the balls in `AllBall` are distance-filtered; food is taken from the follower list
        // without any range check.
        List<Animals> canEatFood = new List<Animals>();
        List<Ball> dangerBall = new List<Ball>();
        List<Ball> canEatBall = new List<Ball>();
        //分类
        foreach (Ball item in AllBall)
        {
            if (ball==item)
            {
                continue;//排除自己
            }
            if ((item.transform.position - ball.transform.position).magnitude > distance)
            {
                continue;
            }

            // Level 5 against level 3 gives a gap of 2, so that ball is prey. Against level 5 the
            // gap is 0, so it is a threat. A gap of exactly 1 (level 4) puts the ball in neither
            // list.
            if (ball.Level - item.Level > 1 )
            {
                canEatBall.Add(item);
            }
            else if(ball.Level - item.Level < 1)
            {
                dangerBall.Add(item);
            }
        }

        // A follower counts as food only while its `IsEnabled` is false.
        for (int i = 0; i < GameMain.Instance.sceneManager.followerList.Count; i++)
        {
            if (!GameMain.Instance.sceneManager.followerList[i].IsEnabled)
            {
                canEatFood.Add(GameMain.Instance.sceneManager.followerList[i]);
            }
        }
        return Analyze(ball, canEatFood, dangerBall, canEatBall);
    }

    /// <summary>
    /// 利用获得的信息分析最佳路线
    /// </summary>
    private List<AnalyzePoint> Analyze(Ball ball,List<Animals> canEatFood, List<Ball> dangerBall,List<Ball> canEatBall)
    {
        //计算距离
        float distance = 0;
        //计算等级差

        float levelDis = 0;
        float ballLevel = ball.Level;
        List<AnalyzePoint> foods = new List<AnalyzePoint>();
        List<AnalyzePoint> aiBall = new List<AnalyzePoint>();
        List<AnalyzePoint> dangers = new List<AnalyzePoint>();
        foreach (Animals item in canEatFood)
        {
            AnalyzePoint animalsAnalyzePoint = new AnalyzePoint(item);
            // `magnitude` is already non-negative, so `Abs` leaves the distance unchanged.
            distance = (Mathf.Abs((item.transform.position - ball.transform.position).magnitude));
            // Food has no level of its own, so the gap is measured against level 1. A level 5 ball
            // at distance 8 from food scores |5−1|/8 = 0.5.
            levelDis = Mathf.Abs(ballLevel-1);

            animalsAnalyzePoint.Score = levelDis / distance;
            animalsAnalyzePoint.State = AnalyzePoint.AnalyzedState.Advance;
            foods.Add(animalsAnalyzePoint);
        }
        foreach (Ball item in canEatBall)
        {
            AnalyzePoint analyzePoint = new AnalyzePoint(item);

            levelDis = Mathf.Abs(ballLevel - item.Level);
            distance = (Mathf.Abs((item.transform.position - ball.transform.position).magnitude));
            // A level 5 ball sees level 2 prey at distance 6 as 3/6 = 0.5. Nearer or weaker prey
            // scores higher.
            analyzePoint.Score = levelDis / distance;
            analyzePoint.State = AnalyzePoint.AnalyzedState.Advance;
            aiBall.Add(analyzePoint);
        }
        foreach (Ball item in dangerBall)
        {
            AnalyzePoint analyzePoint = new AnalyzePoint(item);

            levelDis = Mathf.Abs(ballLevel - item.Level);
            distance = (Mathf.Abs((item.transform.position - ball.transform.position).magnitude));
            analyzePoint.Score = levelDis / distance;
            // Threats are scored the same way but tagged `runAway`. A level 6 ball at distance 2
            // from a level 5 ball scores 1/2 = 0.5, tying with the food example.
            analyzePoint.State = AnalyzePoint.AnalyzedState.runAway;
            dangers.Add(analyzePoint);
        }

        // Threats, then prey, then food are appended before sorting. `List.Sort` is not stable, so
        // this order does not decide ties.
        List<AnalyzePoint> list = new List<AnalyzePoint>();
        foreach (AnalyzePoint item in dangers)
        {
            list.Add(item);
        }
        foreach (AnalyzePoint item in aiBall)
        {
            list.Add(item);
        }
        foreach (AnalyzePoint item in foods)
        {
            list.Add(item);
        }
        // The comparer sorts by ascending score, and `Reverse` flips the list so index 0 holds the
        // highest-scoring target.
        list.Sort(new AnalyzePointComparer());
        list.Reverse();
        return list;
    }
    public class AnalyzePointComparer : IComparer<AnalyzePoint>
    {
        public int Compare(AnalyzePoint x,AnalyzePoint y)
        {
            return x.Score.CompareTo(y.Score);
        }
    }
}


[System.Serializable]
public struct AnalyzePoint
{
    public float Score;

    public AnalyzedState State;
    internal AEntity Target;

    internal AnalyzePoint(AEntity target)
    {
        Target = target;
        State = AnalyzedState.None;
        // Score -1 with state None marks a point that has not been scored yet.
        Score = -1;
    }
    public enum AnalyzedState { 
        Advance,runAway,None
    }
}
