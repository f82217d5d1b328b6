using UnityEngine;

/// <summary>
/// Компонент хелпер.
/// </summary>
public static class ComponentHelper 
{
	/// <summary>
	/// Получить родительский компонент.
	/// </summary>
	/// <returns>The parent component.</returns>
	/// <param name="comp">Comp.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T GetParentComponent<T> (this Component comp) where T : Component
	{
		// Checks this object first, then each ancestor up to the root. The nearest match wins;
		// null if none.
		for (Transform t = comp.transform; t != null; t = t.parent) {
			T component = t.GetComponent<T>();
			if(component)
				return component;
		}
		
		return null;
	}
}
