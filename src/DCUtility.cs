/*
 * Rotates the bits of ints, floats and doubles to encode stored numbers, starts pooled effects and
 * one-shot sounds, and parses the comma-separated range and id strings of the game data. Each
 * encrypt/decrypt pair rotates by amounts that sum to the field's width, so either one undoes the
 * other. effectPop takes objects from DCObjectProvider's list and adds its copies there, so the
 * pool grows on demand.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Shared helpers: the value encoding of saved and in-memory numbers, pooled effects and sounds,
/// range and id-list strings, ordinals.
/// </summary>
public static class DCUtility
{
	// The encoding rotates bits (the mantissa alone for floats), so it is exact, 0 stays 0 and a
	// finite number stays finite.
	private static int rotate(int v, int bits)
	{
		return (int)(((uint)v << bits) | ((uint)v >> (32 - bits)));
	}

	public static int encryptInt(int value) { return rotate(value, 11); }

	/// <summary>
	/// 11 + 21 = 32 makes the pair inverse: encryptInt(1) is 2048, and 2048 rotated left by 21
	/// wraps back to 1.
	/// </summary>
	public static int decryptInt(int value) { return rotate(value, 21); }

	private static float rotateMantissa(float value, int bits)
	{
		int b = BitConverter.SingleToInt32Bits(value);
		int m = b & 0x7FFFFF;
		// m is masked to 23 bits, so it is never negative and the right shift brings in zeros; 7 +
		// 16 = 23, and a zero mantissa stays zero, so infinities stay infinite.
		m = ((m << bits) | (m >> (23 - bits))) & 0x7FFFFF;
		return BitConverter.Int32BitsToSingle((b & ~0x7FFFFF) | m);
	}

	public static float encryptFloat(float value) { return rotateMantissa(value, 7); }

	public static float decryptFloat(float value) { return rotateMantissa(value, 16); }

	private static double rotateMantissa(double value, int bits)
	{
		long b = BitConverter.DoubleToInt64Bits(value);
		long mask = 0xFFFFFFFFFFFFFL;
		long m = b & mask;
		// The double form does the same on 52 mantissa bits: 17 + 35 = 52.
		m = ((m << bits) | (m >> (52 - bits))) & mask;
		return BitConverter.Int64BitsToDouble((b & ~mask) | m);
	}

	public static double encryptDouble(double value) { return rotateMantissa(value, 17); }

	public static double decryptDouble(double value) { return rotateMantissa(value, 35); }

	/// <summary>
	/// Starts an inactive pooled object of that type at position, copying one when the pool is
	/// used up.
	/// </summary>
	public static GameObject effectPop(DCObjectType type, Vector3 position)
	{
		DCObject obj = DCObjectProvider.Instance.getObjectNotActive(type);
		if (obj == null) {
			// The copy comes from the first object of the type, active or not, so the list needs
			// at least one; it keeps the same parent and joins the list, so it is reused once it
			// is inactive.
			DCObject original = DCObjectProvider.Instance.getObject(type);
			obj = UnityEngine.Object.Instantiate(original) as DCObject;
			obj.transform.parent = original.transform.parent;
			DCObjectProvider.Instance.objectList.Add(obj);
		}
		obj.transform.position = position;
		obj.startup();
		return obj.gameObject;
	}

	public static GameObject effectPop(DCObjectType type, Vector3 position, string soundName)
	{
		GameObject go = effectPop(type, position);
		soundPop(go, soundName);
		return go;
	}

	public static void soundPop(GameObject target, string soundName)
	{
		AudioSource.PlayClipAtPoint(Resources.Load(soundName, typeof(AudioClip)) as AudioClip, target.transform.position);
	}

	public static void soundPop(string soundName)
	{
		AudioSource.PlayClipAtPoint(Resources.Load(soundName, typeof(AudioClip)) as AudioClip, Vector3.zero);
	}

	public static void setToChild(Transform child, Transform parent, bool resetTransform)
	{
		child.parent = parent;
		if (resetTransform) {
			child.localPosition = Vector3.zero;
			child.localEulerAngles = Vector3.zero;
			child.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Ranges like "3", "1-5", "10-", comma-separated.
	/// </summary>
	public static bool isRangeIn(string rangeString, int value)
	{
		if (string.IsNullOrEmpty(rangeString)) return false;
		foreach (string part in rangeString.Split(',')) {
			string p = part.Trim();
			if (p.Length == 0) continue;
			// An empty side of the dash is open: for "1-5,10-" and 12 the first part fails and the
			// second matches. A dash cannot sign a number, and non-numeric text makes int.Parse
			// throw.
			int dash = p.IndexOf('-');
			if (dash < 0) {
				if (int.Parse(p) == value) return true;
				continue;
			}
			string from = p.Substring(0, dash).Trim(), to = p.Substring(dash + 1).Trim();
			if ((from.Length == 0 || value >= int.Parse(from)) && (to.Length == 0 || value <= int.Parse(to))) return true;
		}
		return false;
	}

	/// <summary>
	/// ",a, b,,c" becomes "a,b,c".
	/// </summary>
	public static string parseMarkupStringToCodeString(string markup)
	{
		if (markup == null) return string.Empty;
		return string.Join(",", parseCodeStringToCodeList(markup));
	}

	public static string[] parseCodeStringToCodeList(string code)
	{
		if (code == null) return new string[0];
		return Array.FindAll(Array.ConvertAll(code.Split(','), s => s.Trim()), s => s.Length > 0);
	}

	/// <summary>
	/// Removes every id of code (one or a list) from source, keeping the rest as they stand.
	/// </summary>
	public static string removeCodeFromString(string source, string code)
	{
		List<string> remove = new List<string>(parseCodeStringToCodeList(code));
		// Pieces are compared trimmed but kept as written: removing "b" from "a, b,c" gives "a,c".
		return string.Join(",", Array.FindAll(source.Split(','), s => !remove.Contains(s.Trim())));
	}

	private static string numberSuffix(int number)
	{
		// The teens test goes first, so 112 gets th while 102 gets nd.
		if (number % 100 >= 11 && number % 100 <= 13) return "th";
		switch (number % 10) {
			case 1: return "st";
			case 2: return "nd";
			case 3: return "rd";
		}
		return "th";
	}

	public static string getNumberSeqString(int number, bool useColor)
	{
		return number + numberSuffix(number);
	}

	public static string getNumberSeqString(int number, string color1, string color2, bool flag)
	{
		return string.Format("[{0}]{1}[-][{2}]{3}[-]", color1, number, color2, numberSuffix(number));
	}

	/// <summary>
	/// "GN03" gives "GN".
	/// </summary>
	public static string getPreFixOfNumberdString(string value)
	{
		int i = 0;
		while (i < value.Length && !char.IsDigit(value[i])) ++i;
		// A value with no digits comes back whole; a leading digit gives an empty prefix.
		return value.Substring(0, i);
	}

	public static Vector3 getRandomPosFromCollider(Collider area)
	{
		BoxCollider box = area as BoxCollider;
		// Any collider but a box gives its bare position; a box of size 2 on x, center 0 and local
		// scale 3 moves x by up to 3 either way.
		Vector3 size = box != null ? box.size : Vector3.zero;
		Vector3 center = box != null ? box.center : Vector3.zero;
		Vector3 scale = area.transform.localScale;
		return area.transform.position + new Vector3(
			(center.x + UnityEngine.Random.Range(-0.5f, 0.5f) * size.x) * scale.x,
			(center.y + UnityEngine.Random.Range(-0.5f, 0.5f) * size.y) * scale.y,
			(center.z + UnityEngine.Random.Range(-0.5f, 0.5f) * size.z) * scale.z);
	}
}
