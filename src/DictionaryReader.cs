/*
 * Parses a byte buffer as UTF-8 text lines of key=value pairs into dictionaries. A single offset
 * advances through the buffer, so the reader is single-pass. Once ReadDictionary or
 * ReadDictionaryFloat consumes it, canRead is false and a second call returns an empty dictionary.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

public class DictionaryReader
{
	byte[] mBuffer;
	int mOffset = 0;

	public DictionaryReader( byte[] bytes ) {
		mBuffer = bytes;
	}

	public DictionaryReader(TextAsset asset) {
		mBuffer = asset.bytes;
	}

	public bool canRead {
		get { return (mBuffer != null && mOffset < mBuffer.Length); }
	}

	/// <summary>
	/// Read the end of line-terminated string of characters at the specified offset.
	/// </summary>

	static string ReadLine (byte[] buffer, int start, int count)
	{
		return Encoding.UTF8.GetString (buffer, start, count);
	}

	/// <summary>
	/// Read a single line from the text file.
	/// </summary>

	public string ReadLine ()
	{
		int max = mBuffer.Length;
		while (mOffset < max && mBuffer[mOffset] < 32) mOffset++;

		int end = mOffset;

		if (end < max) {
			for (; ; ) {
				if (end < max) {
					int ch = mBuffer [end++];
					if (ch == '\n' || ch == '\r')
						break;
				} else { end++; break; }
			}

			// end sits one past the terminator, and at buffer end the extra end++ keeps the minus
			// one from cutting the last byte: "ab" with no newline gives end 3 and count 2.
			string line = ReadLine (mBuffer, mOffset, end - mOffset - 1);
			mOffset = end;
			return line;
		}
		mOffset = max;
		return null;
	}	

	/// <summary>
	/// Read the entire dictionary.
	/// </summary>

	public Dictionary<string, string> ReadDictionary ()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		char[] separator = new char[] { '=' };

		while (canRead) {
			string line = ReadLine ();
			if (line == null)
				break;

			// Ignore comments
			if (line.StartsWith ("//"))
				continue;

			// A limit of 2 keeps later '=' characters inside the value, as in a=b=c. A line
			// without a non-empty part on each side is skipped.
			string[] split = line.Split (separator, 2, StringSplitOptions.RemoveEmptyEntries);
			if (split.Length == 2) {
				string key = split[0].Trim();
				string val = split[1].Trim().Replace ("\\n", "\n");
				dict[key] = val;
			}
		}
		return dict;
	}

	/// <summary>
	/// Read the entire dictionary where values are floats.
	/// </summary>

	public Dictionary<string, float> ReadDictionaryFloat ()
	{
		Dictionary<string, float> dict = new Dictionary<string, float>();
		char[] separator = new char[] { '=' };

		while (canRead) {
			string line = ReadLine ();
			if (line == null)
				break;

			// Ignore comments
			if (line.StartsWith ("//"))
				continue;

			string[] split = line.Split (separator, 2, StringSplitOptions.RemoveEmptyEntries);
			if (split.Length == 2) {
				string key = split[0].Trim();
				string val = split[1].Trim().Replace ("\\n", "\n");

				float floatVal = 0;
				// Invariant culture makes '.' the decimal point, and unparsable values are
				// dropped.
				if (float.TryParse (val, NumberStyles.Any, CultureInfo.InvariantCulture, out floatVal)) {
					dict[key] = floatVal;
				}
			}
		}
		return dict;
	}
}
