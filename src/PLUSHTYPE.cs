/// <summary>
/// The plush types; a home waits for some of them and each plush prefab is one.
/// </summary>
public enum PLUSHTYPE
{
	BUG, CAT, FOX, HAM, PENGU, RAT, TIGER, TED, BUNNY, ELK, TURTLE, SHEEP, MONKEY, ELEPHANT
}
