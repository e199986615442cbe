// The value indexes Language's texts and sprites.
public enum GameLanguage
{
	English = 0,
	Arabic = 1
}
