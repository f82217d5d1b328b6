/*
 * Lays out GUI on a virtual screen 960 units wide. bounds gives the visible area in those units,
 * and matrix() scales them back to pixels. The Rect and Vector2 extensions inset, resize, scale
 * and clamp layout values.
 */
using UnityEngine;

public static class GUIHelper
{
	const float baseWidth = 960;
	const float baseHeight = 640;

	public static Rect bounds {
		// Scaling by 960/Screen.width fixes the width at 960 and lets the height follow the aspect
		// ratio; for example, 1920x1080 gives (0,0,960,540).
		get { return new Rect(0, 0, Screen.width, Screen.height).Scale(baseWidth / Screen.width); }
	}

	public static Matrix4x4 matrix() {
		float scale = Screen.width / baseWidth;
		return Matrix4x4.Scale(new Vector3(scale, scale, 1));
	}

	public static Rect Inset(this Rect rect, float padding) {
		return new Rect(rect.x + padding, rect.y + padding, rect.width - padding * 2, rect.height - padding * 2);
	}

	public static Rect Inset(this Rect rect, float left, float top, float right, float bottom) {
		return new Rect(rect.x + left, rect.y + top, rect.width - left  - right, rect.height - top - bottom);
    }

    /// <summary>
    /// The point at the anchor fraction stays fixed while the size changes; for example,
    /// (0,0,100,100) with anchors 0.5 and width 50 gives x 25.
    /// </summary>
    public static Rect Resize(this Rect rect, float anchorX, float anchorY, float width, float height) {
        float centerPointX = rect.x + rect.width * anchorX;
        float centerPointY = rect.y + rect.height * anchorY;
        return new Rect(centerPointX - width * anchorX, centerPointY - height * anchorY, width, height);
    }

	public static Rect Scale(this Rect rect, float anchorX, float anchorY, float scaleX, float scaleY) {
		return Resize(rect, anchorX, anchorY, rect.width * scaleX, rect.height * scaleY);
    }

    public static Rect Scale(this Rect rect, float scale) {
        return Scale(rect, scale, scale);
    }

    public static Rect Scale(this Rect rect, float scaleX, float scaleY) {
        return new Rect(rect.x * scaleX, rect.y * scaleY, rect.width * scaleX, rect.height * scaleY);
    }

	/// <summary>
	/// Divides by the larger axis ratio, keeping the direction and putting the dominant component
	/// on its limit: (10,5) with limits 5,5 becomes (5,2.5). Shorter vectors are stretched the same
	/// way.
	/// </summary>
	public static Vector2 Truncate(this Vector2 v, float maxX, float maxY) {
		float x = Mathf.Abs(v.x / maxX);
		float y = Mathf.Abs(v.y / maxY);

		if (Mathf.Abs(x) > Mathf.Abs(y))
			return v / x;

		return v / y;
	}
}
