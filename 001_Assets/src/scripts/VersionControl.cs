using UnityEngine;

//versions of the downloaded data; xml_version 2 would read the apk's own items.xml (xmlLoader.now_xml_version)
public class VersionControl
{
	public static int xml_version = 1;
	public const string so_local_xml_version = "so_local_xml_version";
	public static bool have_update_ab = false;
	public static string filepath
	{
		get { return Application.persistentDataPath; }
	}
}
