/// <summary>
/// The game's screens and phases. m_currentState is read and written by every script.
/// </summary>
public class GameState {

	public enum _currentState { Setup, Normal, SelectCar, GameStart, Pause, Dead, GameRestart }

	public static _currentState m_currentState = _currentState.Setup;

}
