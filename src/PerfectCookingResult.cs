/*
 * The official name drops the "Godly " prefix and appends 2, so "Godly Stew" gives "Stew2".
 */
using UnityEngine;

public class PerfectCookingResult : CookingResult {
	public override string GetOfficialName {
		get { return Name.Replace("Godly ", string.Empty) + "2"; }
	}
}
