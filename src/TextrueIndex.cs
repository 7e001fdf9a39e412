/// <summary>
/// Texture slots numbered from 1: selfHead is 1 and oppentHead is 2.
/// </summary>
public enum TextrueIndex
{
    selfHead = 1,
    oppentHead,
}
