using System;
using System.Collections.Generic;

/// <summary>
/// Checkpoint service. The last checkpoint and the undos of what changed since it was set.
/// </summary>
[Serializable]
public class CheckpointService {

	private List<Action> mRollbacks = new List<Action>( );

	public virtual Checkpoint checkpoint { get; private set; }
	/// <summary>
	/// Remembers the checkpoint and forgets older rollbacks.
	/// </summary>
	public virtual void Set ( Checkpoint cp ) {
		checkpoint = cp;
		mRollbacks.Clear( );
	}
	/// <summary>
	/// Records an undo for a change made since the checkpoint.
	/// </summary>
	public virtual void Record ( Action rollback ) {
		mRollbacks.Add( rollback );
	}
	/// <summary>
	/// Runs the recorded undos newest first, then forgets them and the checkpoint.
	/// </summary>
	public virtual void Reset ( ) {
		for ( int i = mRollbacks.Count - 1; i >= 0; i-- )
			mRollbacks[ i ]( );
		mRollbacks.Clear( );
		checkpoint = null;
	}
}
