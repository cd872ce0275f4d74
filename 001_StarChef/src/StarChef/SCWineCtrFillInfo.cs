/*
 * Public-field data holder with two int lists, a level number and five integer rates; nothing here
 * reads or checks the values.
 */
using System.Collections.Generic;

namespace StarChef
{
  public class SCWineCtrFillInfo
  {
    public List<int> mFruitList;
    public List<int> mRecipeList;
    public int mLevelNumber;
    public int mCoinGainIncRate;
    public int mFruitCountIncRete;
    public int mFruitUseIncRete;
    public int mRecipeCountIncRete;
    public int mRecipeUseIncRete;

    /// <summary>
    /// Both lists are created here, so a new instance has empty, non-null lists while the ints stay
    /// 0.
    /// </summary>
    public SCWineCtrFillInfo()
    {
      mFruitList = new List<int>();
      mRecipeList = new List<int>();
    }
  }
}
