/// <summary>
/// Values are explicit and non-contiguous; 1, 5, 6 and 7 have no name.
/// </summary>
public enum HairsalonCategory
{
    None = 0,
    Shampoo = 2,
    Shower = 3,
    Direr = 4,
    HairDress = 8,
    HairColor = 9,
    ShowRight = 10
}
