public enum PlayModel
{
    Classic = 0,
    Solo,
}
