/*
 * Generic base for UI screens. Each T is built from the prefab at "View/" plus the type name, for
 * example "View/ShopView". On Awake the instance records itself as Current and attaches to the
 * main canvas, and on Start it pushes itself onto the canvas history and view stacks. GetInstance
 * creates the prefab and returns Current.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;

public class View<T> : BaseView where T:class
{
    /// <summary>
    /// Must stay above Info, because static fields are initialized in textual order and Info reads
    /// Path.
    /// </summary>
    protected static string Path = "View/" + typeof(T).Name;

    /// <summary>
    /// The live instance of T, or null once it has been destroyed.
    /// </summary>
    public static T Current = null;

    protected void OnDestroy()
    {
        Current = null;
    }

    public static ViewInfo Info = new ViewInfo(Path,Create);
    
    protected void Awake()
    {
        base.Awake();

        // Attaching without keeping world position keeps the prefab's layout inside the canvas.
        Current = GetComponent<T>();
		transform.SetParent (MyCanvas.Main.transform, false);
    }

	protected void Start(){
		// The ViewInfo and the instance are pushed together so the canvas can later rebuild or
		// return to this screen.
		MyCanvas.Main.Histroy.Push (Info);
		MyCanvas.Main.Views.Push (this);
	}

    public static T GetInstance()
    {
        // Returns Current, which is set by Awake during instantiation, so it relies on the prefab
        // being active when it is created.
        Create();
		return Current;
    }

    protected static void Create()
    {
		PrefabManager.New (Path);
    }
}
