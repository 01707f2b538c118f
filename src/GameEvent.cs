public delegate void GameEvent();
public delegate void GameEvent<T>(T value);
public delegate void GameCenterSign(bool success);
public delegate void UploadLeaderboard(bool success);
public delegate void UploadAchievement(bool success);
