// Stand-in for the Unity engine: the built-in components and assets that the game's scripts use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
	}

	public class Animator : Component
	{
		public float speed = 1;
		private SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();

		/// <summary>
		/// Parameters are only recorded for the text dump; unlike Unity's Animator, no animation
		/// state ever changes.
		/// </summary>
		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
		}

		internal override Component Copy()
		{
			Animator copy = (Animator)base.Copy();
			copy.parameters = new SortedDictionary<string, object>(parameters);
			return copy;
		}

		public override string ToString()
		{
			return "speed " + speed + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value));
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
	}
}
