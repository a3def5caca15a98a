/// <summary>
/// Values handed from one scene to the next.
/// </summary>
public class GameConstants {
	// The scene that the Loading scene loads next; set it before loading Loading.
	public static string sceneToLoad;
}
