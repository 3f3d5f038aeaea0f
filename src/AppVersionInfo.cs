/*
 * ScriptableObject data asset holding an app ID, a version code and localized names.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppVersionInfo : ScriptableObject
{
	public AppInfo.ID AppId = AppInfo.ID.NOT_DEFINED;
	[Tooltip("последняя установленная версия")] public int VersionCode;
	public List<string> localizedNames;
}
