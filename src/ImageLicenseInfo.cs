/*
 * Holds an image's license, author and link; IsCreativeCommons is true only for a license longer
 * than three characters that starts with "CC ".
 */
using UnityEngine;
using System;

[Serializable]
public class ImageLicenseInfo
{
	public string License;
	public string Author;
	public string Link;

	public ImageLicenseInfo (string License, string Author, string Link)  
	{
		this.License = License;
		this.Author = Author;
		this.Link = Link;
	}

	public bool IsCreativeCommons ()
	{
		return (License.Length > 3 && License.Substring (0,3) == "CC ");
	}
}
