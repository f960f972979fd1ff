/// <summary>
/// Four categories, BG, Sticker, Dec and Cover, implicitly valued 0 to 3.
/// </summary>
public enum CoverEditCategory
{
    BG,
    Sticker,
    Dec,
    Cover,
}
