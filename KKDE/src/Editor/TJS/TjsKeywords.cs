/*
 * Maps TJS keyword spellings to integer token codes. The static constructor fills the table once,
 * and after that it is only read. IsKeyword tests membership and GetToken returns the code, so
 * callers check a word with IsKeyword first. Lookup is case-sensitive because the Hashtable uses
 * the default comparer, so "NaN" matches but "nan" does not.
 */
using System.Collections;
using ICSharpCode.TextEditor.Document;

namespace KKDE.Editor.TJS
{
	public class TjsKeywords
	{
		static Hashtable keywords;

		static TjsKeywords ()
		{
			keywords = new Hashtable();
			// Hashtable.Add throws ArgumentException on a repeated key, so each spelling may
			// appear only once here.
			keywords.Add ("new", 299);
			keywords.Add ("delete", 300);
			keywords.Add ("typeof", 301);
			keywords.Add ("isvalid", 306);
			keywords.Add ("invalidate", 307);
			keywords.Add ("instanceof", 308);
			keywords.Add ("this", 312);
			keywords.Add ("super", 313);
			keywords.Add ("global", 314);
			keywords.Add ("class", 316);
			keywords.Add ("continue", 322);
			keywords.Add ("function", 323);
			keywords.Add ("debugger", 324);
			keywords.Add ("default", 325);
			keywords.Add ("case", 326);
			keywords.Add ("extends", 327);
			keywords.Add ("finally", 328);
			keywords.Add ("property", 329);
			keywords.Add ("private", 330);
			keywords.Add ("public", 331);
			keywords.Add ("protected", 332);
			keywords.Add ("static", 333);
			keywords.Add ("return", 334);
			keywords.Add ("break", 335);
			keywords.Add ("export", 336);
			keywords.Add ("import", 337);
			keywords.Add ("switch", 338);
			keywords.Add ("in", 339);
			keywords.Add ("incontextof", 340);
			keywords.Add ("for", 341);
			keywords.Add ("while", 342);
			keywords.Add ("do", 343);
			keywords.Add ("if", 344);
			keywords.Add ("var", 345);
			keywords.Add ("const", 346);
			keywords.Add ("enum", 347);
			keywords.Add ("goto", 348);
			keywords.Add ("throw", 349);
			keywords.Add ("try", 350);
			keywords.Add ("setter", 351);
			keywords.Add ("getter", 352);
			keywords.Add ("else", 353);
			keywords.Add ("catch", 354);
			keywords.Add ("synchronized", 356);
			keywords.Add ("with", 357);
			keywords.Add ("int", 358);
			keywords.Add ("real", 359);
			keywords.Add ("string", 360);
			keywords.Add ("octet", 361);
			keywords.Add ("void", 365);
			keywords.Add ("false", 385);
			// Several words share the code 385, so GetToken cannot tell false, null, true, NaN and
			// Infinity apart.
			keywords.Add ("null", 385);
			keywords.Add ("true", 385);
			keywords.Add ("NaN", 385);
			keywords.Add ("Infinity", 385);
		}

		public static bool IsKeyword (string identifier)
		{
			// A null identifier makes the Hashtable indexer throw ArgumentNullException instead of
			// returning false.
			return keywords [identifier] != null;
		}

		public static int GetToken (string keyword)
		{
			// An unknown word yields null, and unboxing null to int throws NullReferenceException,
			// so call this only after IsKeyword returns true.
			return (int)keywords [keyword];
		}

	}
}
