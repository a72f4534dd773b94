/*
 * Keeps the one current game state. EnterState raises StateLeaved with the old state, stores the
 * new one, then raises StateEntered with it.
 */
using UnityEngine;

public class GameStateManager : IxlaRen.Architectural.MonoSingleton<GameStateManager>{
		public enum GameState
		{
				Playing,
				Pause,
				Gameover,
				TitleScreen
		}

		private GameState currentState;

		public static event System.Action<GameState> StateEntered;
		public static event System.Action<GameState> StateLeaved;

		public void EnterState(GameState state)
		{
			if ( StateLeaved != null )
					StateLeaved (currentState);

			currentState = state;
			if ( StateEntered != null )
					StateEntered(currentState);
				
				
		}
		
		// Use this for initialization
		void Start () {
			// An EnterState call made before this Start runs is overwritten here.
			currentState = GameState.TitleScreen;
		}
}
