// Run comes first: nothing calls Run(), so AnimationControll's first Happy() is not skipped.
public enum AnimationChacacterKey
{
	Run,
	Happy,
	Sad,
	Stand
}
