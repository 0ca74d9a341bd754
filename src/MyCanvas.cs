using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The canvas that holds the views. Views is the stack of live views and Histroy the views that were opened,
/// so that a view can be re-created when the way back leaves nothing live.
/// </summary>
public class MyCanvas : MonoBehaviour {

	public static MyCanvas Main;

	public Stack<ViewInfo> Histroy = new Stack<ViewInfo> ();
	public Stack<BaseView> Views = new Stack<BaseView> ();

	public BaseView CurrentView {
		get { return Views.Count > 0 ? Views.Peek () : null; }
	}

	void Awake () {
		Main = this;
	}

	void Start () {
		MainMenuView.GetInstance ();
	}

	public void IntoView (ViewInfo info) {
		DestroyViews ();
		info.GetInstance ();
	}

	public void RemoveCurrentView () {
		Destroy (Views.Pop ().gameObject);
		Histroy.Pop ();
	}

	public void ReturnLastView (int count) {
		for (int i = 0; i < count; i++) {
			RemoveCurrentView ();
		}
		if (Views.Count == 0) {
			Histroy.Pop ().GetInstance ();
		}
	}

	public void ReturnRoot () {
		DestroyViews ();
		ViewInfo root = Histroy.Last ();
		Histroy.Clear ();
		root.GetInstance ();
	}

	public void RefreshCurrentView () {
		Destroy (Views.Pop ().gameObject);
		Histroy.Pop ().GetInstance ();
	}

	void DestroyViews () {
		while (Views.Count > 0) {
			Destroy (Views.Pop ().gameObject);
		}
	}
}
