/*
 * Caches Font objects by a normalized family name, so a font found in Resources is loaded only
 * once. getFontByName maps any font name to one of a few family names through mapInNameToFontname
 * and returns the pooled font if there is one. Otherwise it loads "game_fonts/<name>", and if that
 * fails it falls back to an Arial font that is either already pooled or found among the loaded
 * fonts.
 */
namespace StarChef
{
	using System.Collections.Generic;
	using UnityEngine;

	public class SCFontManager
	{
		public Dictionary<string, Font > mFontPool;

		private static SCFontManager instance;


		public SCFontManager()
		{
			mFontPool = new Dictionary<string, Font>();
		}

		public static SCFontManager  Instance
		{
			get
			{
				if(  instance == null )
				{
					instance = new SCFontManager();
				}
				return instance;
			}
		}

		~SCFontManager()
		{
			mFontPool.Clear();
		}

		#region Utilities
		
		/// <summary>
		/// The checks are ordered substring tests, so "Futura-CondensedExtraBold" and
		/// "Futura-Medium" must stay before plain "Futura". Unmatched names give Arial. Example:
		/// "Futura-MediumItalic" gives "Futura-medium".
		/// </summary>
		public static string mapInNameToFontname( string inName )
		{
			string name = "Arial";
			
			if( inName.Contains("MarkerFelt"))
			{
				name = "MarkerFelt"; 
			}
			else if( inName.Contains("ArialRounded"))
			{
				name = "ArialRounded";
			}
			else if( inName.Contains("Futura-CondensedExtraBold"))
			{
				name = "Futura-condensed-extrabold";
			}
			else if( inName.Contains("Futura-Medium"))
			{
				name = "Futura-medium";
			}
			else if( inName.Contains("Futura") )
			{
				name = "Futura";
			}
			else if( inName.Contains("Helvetica-Bold") )
			{
				name = "Helvetica-Bold";
			}
			else if( inName.Contains("Zapfino") )
			{
				name = "Helvetica-Bold";
			}
			
			return name;
		}

		public static Font getFontByName( string inName )
		{
			Font outFont = null;
			inName = mapInNameToFontname( inName );
			if ( Instance.mFontPool.ContainsKey( inName ) )
			{
				outFont = Instance.mFontPool[inName];
			}
			else
			{
				// A failed load is not pooled under the requested name, so later lookups of that
				// name call Resources.Load again. The result is null when no Arial font is found
				// either.
				Font tmp = Resources.Load("game_fonts/"+inName) as Font;
				if( tmp == null )
				{
					if ( Instance.mFontPool.ContainsKey( "Arial" ) )
					{
						tmp = Instance.mFontPool[ "Arial"];
					}
					else
					{
						Font[] fonts = Font.FindObjectsOfType<Font>();
						if( fonts != null )
						{
							for( int i = 0; i < fonts.Length; i++ )
							{
								if( !object.ReferenceEquals(fonts[i], null) )
								{
									if( fonts[i].name == "Arial")
									{
										tmp = fonts[i];
										Instance.mFontPool.Add( "Arial", tmp );
										break;
									}
								}
							}
						}
					}
				}
				else
				{
					Instance.mFontPool.Add( inName, tmp );
				}
				outFont = tmp;
			}
			return outFont;
		}

		#endregion

	}

}
