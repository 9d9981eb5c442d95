using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A pool of clones of a template, made beside it; GetEnableItem(0) is the earliest taken.
/// </summary>
public class Storage<T> where T : Component
{
	private List<T> _freeList = new List<T> ();
	private List<T> _useList = new List<T> ();

	/// <summary>
	/// Makes count new clones, dropping those of an earlier Init, and hands each to onCreate.
	/// </summary>
	public void Init (GameObject template, int count, System.Action<T> onCreate)
	{
		foreach (T item in _freeList.Concat (_useList)) {
			Object.Destroy (item.gameObject);
		}
		_freeList.Clear ();
		_useList.Clear ();

		for (int iii = 0; iii < count; iii++) {
			GameObject obj = (GameObject)Object.Instantiate (template);
			obj.transform.parent = template.transform.parent;
			T item = obj.GetComponent<T> ();
			onCreate (item);
			_freeList.Add (item);
		}
	}

	public T Get ()
	{
		T item = _freeList [0];
		_freeList.RemoveAt (0);
		_useList.Add (item);
		item.gameObject.SetActive (true);
		return item;
	}

	/// <summary>
	/// An item already stored stays as it is.
	/// </summary>
	public void Store (T item)
	{
		if (!_useList.Remove (item)) {
			return;
		}
		item.gameObject.SetActive (false);
		_freeList.Add (item);
	}

	public void Clear ()
	{
		while (_useList.Count > 0) {
			Store (_useList [0]);
		}
	}

	public T GetEnableItem (int index)
	{
		return _useList [index];
	}
}
