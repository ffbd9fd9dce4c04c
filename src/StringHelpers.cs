/*
 * Extension that puts a space between characters, so "abc" becomes "a b c".
 */
using UnityEngine;
using System.Collections.Generic;

public static class StringHelpers {
	public static string AddSpaces(this string str){
		var chars = new List<string>();
		for(int i = 0; i < str.Length;i++){
			chars.Add(str.Substring(i,1));
		}
		return string.Join(" ",chars.ToArray());
	}
}
