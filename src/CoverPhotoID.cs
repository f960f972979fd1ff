/// <summary>
/// Three cover photo IDs; each name's numeric suffix is its value plus one.
/// </summary>
public enum CoverPhotoID
{
    CS_Cover_01,
    CS_Cover_02,
    CS_Cover_03,
}
