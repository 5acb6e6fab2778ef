using UnityEngine;

/// <summary>
/// A tile's mechanic: computes the player's state on its tile.
/// </summary>
public interface ITileFactory {

	PlayerState proccessState ( PlayerState state, GameObject player, bool isCheck );

	void deselectTile ( );
}
