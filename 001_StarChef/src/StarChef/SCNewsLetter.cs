/*
 * One newsletter entry: a numeric id, a header, a description, an action, a list of links, and
 * icon and cover image strings.
 */
using System;

namespace StarChef
{
	public struct SCNewsLetter
	{
		public Double mNsId;
		public String mNsHeader;
		public String mNsDesc;
		public String mNsAction;
		public System.Collections.Generic.List<String> mNsLinks;
		public String mNsIconImage;
		public String mNsCoverImage;
	}
}
