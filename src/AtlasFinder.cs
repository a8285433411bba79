using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Overiew :
/// 
/// IMPORTANT : Use this when there is a crash caused by a missing atlas. 
/// Similar problems were encountered with NGUI 3, unlike NGUI4 these instances are not currently protected and will crash.
/// 
/// How to use :
/// 1. Set the atlas name you want to search
/// 2. Open the scene where the problem occured
/// 3. Right-click the component and execute "List all atlas"
/// 4. Execute "Fin atlas users"
/// 
/// Leverage the various outputs in the console to fix the broken atlases !
/// </summary>
public class AtlasFinder : TPBehavior
{
	/// <summary>
	/// This must match the atlas asset name exactly, because the comparison is an ordinal string
	/// equality.
	/// </summary>
	public string AtlasToFind;

	/// <summary>
	/// This collects the names of every atlas referenced by sprites, popup lists and fonts under
	/// all root objects of this component's scene, and logs them on one line.
	/// </summary>
	[ContextMenu("List all atlas")]
	public void FindAllAtlas()
	{
		// The set removes duplicates, so each atlas name appears once however many components
		// share it.
		HashSet<string> result = new HashSet<string>();

		GameObject[] list = gameObject.scene.GetRootGameObjects();
		for (int i = 0; i < list.Length; i++)
			FindAllAtlasRecursive(list[i], result);

		string msg = string.Empty;
		foreach (string atlas in result)
			msg += atlas + " | ";

		Debug.Log("Atlas list in scene :\n" + msg);
    }
	protected void FindAllAtlasRecursive(GameObject go, HashSet<string> result)
	{
		// Only components sitting directly on this object are read here. Children are handled by
		// the recursion below.
		UISprite[] spriteComp = go.GetComponents<UISprite>();
		for (int i = 0; i < spriteComp.Length; i++)
		{
			// A missing (null) atlas reference is skipped rather than reported, so broken
			// references do not show up in this list.
			if (spriteComp[i].atlas != null)
				result.Add(spriteComp[i].atlas.name);
		}
		// Scrollable popup lists hold a second atlas for their scrollbar, and both are collected.
		UIScrollablePopupList[] scrollableDropdownComp = go.GetComponents<UIScrollablePopupList>();
		for (int i = 0; i < scrollableDropdownComp.Length; i++)
		{
			if (scrollableDropdownComp[i].atlas != null)
				result.Add(scrollableDropdownComp[i].atlas.name);
			if (scrollableDropdownComp[i].scrollbarAtlas != null)
				result.Add(scrollableDropdownComp[i].scrollbarAtlas.name);
		}
		UIPopupList[] dropdownComp = go.GetComponents<UIPopupList>();
		for (int i = 0; i < dropdownComp.Length; i++)
		{
			if (dropdownComp[i].atlas != null)
				result.Add(dropdownComp[i].atlas.name);
		}
		UIFont[] fontComp = go.GetComponents<UIFont>();
		for (int i = 0; i < fontComp.Length; i++)
		{
			if (fontComp[i].atlas != null)
				result.Add(fontComp[i].atlas.name);
		}
		// Children are walked through the transform, so inactive objects are included as well.
		for (int child = 0; child < go.transform.childCount; child++)
			FindAllAtlasRecursive(go.transform.GetChild(child).gameObject, result);
    }

	/// <summary>
	/// This logs every component whose atlas name equals AtlasToFind, bracketed by BEGIN and END
	/// lines.
	/// </summary>
	[ContextMenu("Fin atlas users")]
	public void FindAtlasUsers()
	{
        Debug.Log("Find atlas \"" + AtlasToFind + "\" users - BEGIN");
		GameObject[] list = gameObject.scene.GetRootGameObjects();
        for (int i = 0; i < list.Length; i++)
			FindAtlasUsersRecursive(list[i]);
		Debug.Log("Find atlas \"" + AtlasToFind + "\" users - END");
    }
	protected void FindAtlasUsersRecursive(GameObject go)
	{
		UISprite[] spriteComp = go.GetComponents<UISprite>();
		for (int i = 0; i < spriteComp.Length; i++)
		{
			if (spriteComp[i].atlas != null && spriteComp[i].atlas.name == AtlasToFind)
				Debug.Log(spriteComp[i].atlas.name, spriteComp[i]);
		}
		UIScrollablePopupList[] scrollableDropdownComp = go.GetComponents<UIScrollablePopupList>();
		for (int i = 0; i < scrollableDropdownComp.Length; i++)
		{
			if (scrollableDropdownComp[i].atlas != null && scrollableDropdownComp[i].atlas.name == AtlasToFind)
				Debug.Log(scrollableDropdownComp[i].atlas.name, scrollableDropdownComp[i]);
			// A popup list is reported once for each matching atlas slot, so it can appear twice.
			if (scrollableDropdownComp[i].scrollbarAtlas != null && scrollableDropdownComp[i].scrollbarAtlas.name == AtlasToFind)
				Debug.Log(scrollableDropdownComp[i].scrollbarAtlas.name, scrollableDropdownComp[i]);
		}
		UIPopupList[] dropdownComp = go.GetComponents<UIPopupList>();
		for (int i = 0; i < dropdownComp.Length; i++)
		{
			if (dropdownComp[i].atlas != null && dropdownComp[i].atlas.name == AtlasToFind)
				Debug.Log(dropdownComp[i].atlas.name, dropdownComp[i]);
		}
		UIFont[] fontComp = go.GetComponents<UIFont>();
		for (int i = 0; i < fontComp.Length; i++)
		{
			if (fontComp[i].atlas != null && fontComp[i].atlas.name == AtlasToFind)
				Debug.Log(fontComp[i].atlas.name, fontComp[i]);
		}

		for (int child = 0; child < go.transform.childCount; child++)
			FindAtlasUsersRecursive(go.transform.GetChild(child).gameObject);
	}
}
