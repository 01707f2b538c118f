/// <summary>
/// What steers a movement: the axes it pushes and turns along, read each physics step.
/// </summary>
internal interface IController
{
    float GetMoveHorizontal();
    float GetMoveVertical();
    float GetMoveThrottle();
    float GetRotateX();
    float GetRotateY();
    float GetRotateZ();
    void OnStart();
    void OnReset();
}
