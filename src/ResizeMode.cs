/// <summary>
/// How ImageProcessor.ResizeToMode fits a thumbnail: H keeps the width and scales the height, W
/// keeps the height and scales the width, CUTHW crops to the exact width and height.
/// </summary>
internal enum ResizeMode
{
    H,
    W,
    CUTHW
}
