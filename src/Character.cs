/// <summary>
/// The rider's look and experience, as GameScript loads it and the rider editor changes it.
/// </summary>
public class Character {
    public string Sex;
    public int Hair;
    public int Face;
    public int SkinColor;
    public int HairColor;
    public int Experiences;
}
