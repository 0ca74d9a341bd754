/*
 * Pairs a view's prefab path with the delegate that builds it; GetInstance runs that delegate only
 * if it is set.
 */
using System;

public class ViewInfo
{
	Action createMethod;
	public string Path;

	public ViewInfo (string path,Action create)
	{
		Path = path;
		createMethod = create;
	}

	public void GetInstance(){
		if (createMethod != null) {
			createMethod ();
		}
	}
}
