// Stand-in for the Unity engine's UI components: plain state, nothing drawn. The host adds a
// button's listeners with onClick.AddListener.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color( 1, 1, 1 );
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
		public Sprite overrideSprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
	}

	public class Button : Selectable
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent( );

		public class ButtonClickedEvent
		{
			private readonly List<Action> listeners = new List<Action>( );
			public void AddListener( Action call ) => listeners.Add( call );
			public void Invoke( ) => listeners.ForEach( call => call( ) );
		}
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Slider : Selectable
	{
		/// <summary>
		/// Value is a plain field and is not clamped to the slider's range, as Unity's is.
		/// </summary>
		public float value;
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
		public bool horizontal = true, vertical = true;
		public float horizontalNormalizedPosition, verticalNormalizedPosition;
	}
}
