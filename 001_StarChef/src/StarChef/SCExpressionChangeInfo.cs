/*
 * Holds one expression change: the next expression, image replacements keyed by string and a clear
 * flag. Clone overwrites all three from another instance.
 */
namespace StarChef
{
    #region SCExpressionChangeInfo
    using System.Collections.Generic;

    public class SCExpressionChangeInfo
    {
        public SCExpressionChangeInfo()
        {
            mImageChanges = new Dictionary<string, string>();
        }

        public void Clone(SCExpressionChangeInfo info)
        {
            mNextExpression = info.mNextExpression.Clone().ToString();
            mShoulClear = info.mShoulClear;
            // Assigns the same dictionary reference, so later edits to the image changes of either
            // object show in both.
            mImageChanges = info.mImageChanges;
        }

        public string                           mNextExpression;
        public Dictionary<string, string>       mImageChanges;
        public bool                             mShoulClear;
    }
    #endregion
}
