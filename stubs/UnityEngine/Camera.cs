// Stand-in for the Unity engine: Camera, looking straight down (-y) at a fixed scale around its position.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static float PixelsPerUnit = 10f;
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;
		public bool isOrthoGraphic => orthographic;

		public static Camera main =>
			Engine.all.ToArray().Where(g => g.Live && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Ray ScreenPointToRay(Vector3 p)
		{
			var w = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
			return new Ray(w, Vector3.down);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			// Ignores fieldOfView, orthographicSize and the camera's rotation, unlike Unity.
			// Screen pixels map to world x and z at PixelsPerUnit.
			return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y - p.z, c.z + (p.y - Screen.height / 2f) / PixelsPerUnit);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3((w.x - c.x) * PixelsPerUnit + Screen.width / 2f, (w.z - c.z) * PixelsPerUnit + Screen.height / 2f, c.y - w.y);
		}
		public Vector3 WorldToViewportPoint(Vector3 w) => ScreenToViewportPoint(WorldToScreenPoint(w));
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
	}
}
