// The UI screens, indexes into UserInterface.screenObjects.
public enum ScreenName {
	Game = 0,
	Titlescreen = 1
}
