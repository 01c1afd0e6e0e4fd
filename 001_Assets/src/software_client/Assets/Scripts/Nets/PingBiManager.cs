/*
 * Checks text against blocked words. is_bad_world tests a name against the comma-separated list
 * held by xmlLoader. init_tt builds a static TrieTree from a fixed word list, and that trie masks
 * matches inside text with asterisks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 屏蔽词Manager
/// </summary>
public class PingBiManager : MonoBehaviour
{
	/// <summary>
	/// 是否是屏蔽字
	/// </summary>
	public static bool is_bad_world (string _name)
	{
		// Also returns true when the name is any substring of the raw list, such as part of one
		// blocked word. An empty name gives IndexOf 0 and so returns true.
		if (xmlLoader.pingbizi.IndexOf (_name) >= 0) {
			return true;
		}
		string[] arr = xmlLoader.pingbizi.Split (',');
		int max = arr.Length;
		print ("max=" + max);
		for (int i = 0; i < max; i++) {
			if (arr [i].Length > 0 && _name.IndexOf (arr [i]) >= 0) {
				print ("__" + arr [i]);
				return true;
			}
		}
		return false;
	}


	public static TrieTree tt;

	public static void init_tt ()
	{
		tt = new TrieTree ();
		string text =
			"我操,妓女,fuck";
		string[] ps = text.Split (new char[] { ',' });
		foreach(string p in ps) {
			tt.AddKey (p   );
		}
	}
}
public class TrieTree
{

	private readonly Dictionary<char, TrieTree> Children;
	public bool End { get; set; }
	public TrieTree ()
	{
		Children = new Dictionary<char, TrieTree> ();
	}

	public void AddKey (string keyword)
	{
		//异常处理
		if ( string.IsNullOrEmpty ( keyword ) ){ return;}
		//关键代码
		var current = this;
		char itemchar;
		foreach (var item in keyword) {
			itemchar = item;
			if (current.Children.ContainsKey (itemchar)) {
				current = current.Children [itemchar];
			} else {
				var tree = new TrieTree ();
				current.Children.Add (itemchar, tree);
				current = tree;
			}
		}
		current.End = true;
	}

	public void Replace (ref string text)
	{
		int j = 0;
		for (int i = 0; i < text.Length; i++) {
			var current = this;
			char item = text [i];
			if (current.Children.ContainsKey (item)) {
				j = 0;
				for (int k = i; k < text.Length; k++) {
					if (current.Children.ContainsKey (text [k])) {
						current = current.Children [text [k]];
						j = 0;
					} else {
						j++;
						// Up to three consecutive unmatched characters are skipped without leaving
						// the current node. With the key "fuck", "f.u.c.k" reaches End at k = 6
						// and all seven characters become stars.
						if (j > 3) { // 可以模糊匹配，但是最多三个偏移
							break;
						}
					}

					if (current.End) {
						var length = k + 1 - i;
						// Replace swaps every occurrence of that span in the text, not only the
						// one at i; i then jumps past it.
						text = text.Replace (text.Substring (i, length), string.Empty.PadLeft (length, '*'));
						i += length - 1;
						break;

					}
				}
			}

		}
	}
}
