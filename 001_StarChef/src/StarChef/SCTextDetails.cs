using Neuron;

namespace StarChef
{
	public class SCTextDetails
	{
		public string mId;
		public string mText;
		public string mFontName;
		public uint mFontSize;
		/// <summary>
		/// The color is packed into a CRect rather than a color type.
		/// </summary>
		public Neuron.CRect mFontColor;
		
		// if the text contains "\n" NewLine
		public uint mNumOfLines;
		public uint mAlignment; // eg, kAlignLeft, kAlignCenter, kAlignRight
		public bool mNeedOutLine;
		public bool mIs3dText;
		
		public SCTextDetails ()
		{
		}
	}
}
