public enum AnimationStateEnum
{
    Idle,
    Hello
}
