/*
 * Minimal state machine: GameManager holds one GameState component found among its children. When
 * switching it calls OnDeactivate on the old state and OnActivate on the new one, and it forwards
 * Update to OnUpdate. It starts in CaveGameState; both concrete states have empty hooks.
 */
using System;
using UnityEngine;

public abstract class GameState : MonoBehaviour {
	public abstract void OnActivate();
	public abstract void OnDeactivate();
	public abstract void OnUpdate();
}

public class CaveGameState : GameState {
	public override void OnActivate() {
		
	}
	
	public override void OnDeactivate() {
		
	}
	
	public override void OnUpdate() {
		
	}
}

public class JeweleryGameState : GameState {
	public override void OnActivate() {
		
	}
	
	public override void OnDeactivate() {
		
	}
	
	public override void OnUpdate() {
		
	}
}

public class GameManager : MonoBehaviour {
	GameState currentState;
		
	public GameState State {
		get{ return currentState; }
	}
	
	public void SetState(Type newStateType) {
		if (currentState != null) {
			currentState.OnDeactivate();
		}
		
		// If no child has a component of that type, the state becomes null and Update does
		// nothing.
		currentState = GetComponentInChildren(newStateType) as GameState;
		
		if (currentState != null) {
			currentState.OnActivate();
		}
	}
	
	void Update () {
		if (currentState != null) {
			currentState.OnUpdate();
		}
	}
	
	void Start() {
		SetState(typeof(CaveGameState));
	}
}
