/*
 * Keeps sale settings per player segment for two offer categories, Appl and Deco. Each category
 * has a base list loaded by InitFromJSON and an override list loaded by InitFromJSONForOverride.
 * Every getter first scans the base list for the first entry whose segment matches, falling back
 * to a hard-coded default. Then, if that category's override list has any entry, the getter
 * replaces the result with the first override entry's value, whatever its segment. Loading
 * overrides also tells SCEventManager whether any override entry arrived, and the shared instance
 * is reached through Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef
{
  public class SCSaleInfoConfigManager
  {
    /// <summary>
    /// Created eagerly by the static initializer; the public constructor still allows separate
    /// instances with their own lists.
    /// </summary>
    private static readonly SCSaleInfoConfigManager instance = new SCSaleInfoConfigManager();

    protected List<SCOfferSaleInfo> mApplSaleInfo;
    protected List<SCOfferSaleInfo> mDecoSaleInfo;
    /// <summary>
    /// When non-empty, the override lists take precedence over the base lists in every getter.
    /// </summary>
    protected List<SCOfferSaleInfo> mApplSaleInfoOverride;
    protected List<SCOfferSaleInfo> mDecoSaleInfoOverride;

    public SCSaleInfoConfigManager()
    {
      mApplSaleInfo = new List<SCOfferSaleInfo>();
      mDecoSaleInfo = new List<SCOfferSaleInfo>();
      mApplSaleInfoOverride = new List<SCOfferSaleInfo>();
      mDecoSaleInfoOverride = new List<SCOfferSaleInfo>();
    }

    public static SCSaleInfoConfigManager Instance
    {
      get
      {
        return instance;
      }
    }

    ~SCSaleInfoConfigManager()
    { }

    /// <summary>
    /// The Appl list is always cleared, but the Deco list is cleared only when deco_sale_freq is
    /// present. A dictionary without that key therefore keeps Deco entries from an earlier call.
    /// Within each entry, absent fields default to segment 0, frequency 0, duration 0, min 5 and
    /// max 25.
    /// </summary>
    public void InitFromJSON(Dictionary<string, object> inJsonValue)
    {
      if (inJsonValue != null)
      {
        mApplSaleInfo.Clear();

        if (inJsonValue.ContainsKey("appl_sale_freq") == true)
        {
          List<object> inApplFreqDic = inJsonValue["appl_sale_freq"] as List<object>;
          
          for (int loop = 0; loop < inApplFreqDic.Count; loop++)
          {
            var applFreqDic = inApplFreqDic[loop] as Dictionary<string, object>;
          
            SCOfferSaleInfo saleInfo = new SCOfferSaleInfo();
            saleInfo.mSaleSeg     = 0;
            saleInfo.mSaleFreq    = 0;
            saleInfo.mSaleDur     = 0;
            saleInfo.mSaleMinPerc = 5;
            saleInfo.mSaleMaxPerc = 25;
          
            if (applFreqDic.ContainsKey("seg") == true)
            {
              saleInfo.mSaleSeg = System.Convert.ToInt32(applFreqDic["seg"]);
            }
          
            if (applFreqDic.ContainsKey("freq") == true)
            {
              saleInfo.mSaleFreq = System.Convert.ToInt32(applFreqDic["freq"]);
            }

            if (applFreqDic.ContainsKey("dura") == true)
            {
              saleInfo.mSaleDur = System.Convert.ToInt32(applFreqDic["dura"]);
            }
          
            if (applFreqDic.ContainsKey("min_sal_per") == true)
            {
              saleInfo.mSaleMinPerc = System.Convert.ToInt32(applFreqDic["min_sal_per"]);
            }
          
            if (applFreqDic.ContainsKey("max_sal_per") == true)
            {
              saleInfo.mSaleMaxPerc = System.Convert.ToInt32(applFreqDic["max_sal_per"]);
            }
          
            // Entries are kept in array order and a segment may appear more than once; the getters
            // use the first match.
            mApplSaleInfo.Add(saleInfo);
          }
        }
        
        if (inJsonValue.ContainsKey("deco_sale_freq") == true)
        {
          mDecoSaleInfo.Clear();

          List<object> inDecoFreqDic = inJsonValue["deco_sale_freq"] as List<object>;
          
          for (int loop = 0; loop < inDecoFreqDic.Count; loop++)
          {
            var decoFreqDic = inDecoFreqDic[loop] as Dictionary<string, object>;
          
            SCOfferSaleInfo saleInfo = new SCOfferSaleInfo();
            saleInfo.mSaleSeg     = 0;
            saleInfo.mSaleFreq    = 0;
            saleInfo.mSaleDur     = 0;
            // These parse-time defaults differ from the getters' own fallbacks for an unmatched
            // segment, such as 40 for Deco max.
            saleInfo.mSaleMinPerc = 5;
            saleInfo.mSaleMaxPerc = 25;
          
            if (decoFreqDic.ContainsKey("seg") == true)
            {
              saleInfo.mSaleSeg = System.Convert.ToInt32(decoFreqDic["seg"]);
            }
          
            if (decoFreqDic.ContainsKey("freq") == true)
            {
              saleInfo.mSaleFreq = System.Convert.ToInt32(decoFreqDic["freq"]);
            }

            if (decoFreqDic.ContainsKey("dura") == true)
            {
              saleInfo.mSaleDur = System.Convert.ToInt32(decoFreqDic["dura"]);
            }
          
            if (decoFreqDic.ContainsKey("min_sal_per") == true)
            {
              saleInfo.mSaleMinPerc = System.Convert.ToInt32(decoFreqDic["min_sal_per"]);
            }
          
            if (decoFreqDic.ContainsKey("max_sal_per") == true)
            {
              saleInfo.mSaleMaxPerc = System.Convert.ToInt32(decoFreqDic["max_sal_per"]);
            }
          
            mDecoSaleInfo.Add(saleInfo);
          }
        }
      }
    }

    /// <summary>
    /// Both override lists are cleared up front, so each call fully replaces earlier overrides, and
    /// a dictionary with neither key removes them. Entries parse as in InitFromJSON, but the
    /// getters read only the first override entry and ignore its seg.
    /// </summary>
    public void InitFromJSONForOverride(Dictionary<string, object> inJsonValue)
    {
      if (inJsonValue != null)
      {
        mApplSaleInfoOverride.Clear();
        mDecoSaleInfoOverride.Clear();
        bool bIsOverride = false;

        if (inJsonValue.ContainsKey("appl_sale_freq") == true)
        {
          List<object> inApplFreqDic = inJsonValue["appl_sale_freq"] as List<object>;

          for (int loop = 0; loop < inApplFreqDic.Count; loop++)
          {
            var applFreqDic = inApplFreqDic[loop] as Dictionary<string, object>;

            SCOfferSaleInfo saleInfo = new SCOfferSaleInfo();
            saleInfo.mSaleSeg     = 0;
            saleInfo.mSaleFreq    = 0;
            saleInfo.mSaleDur     = 0;
            saleInfo.mSaleMinPerc = 5;
            saleInfo.mSaleMaxPerc = 25;

            if (applFreqDic.ContainsKey("seg") == true)
            {
              saleInfo.mSaleSeg = System.Convert.ToInt32(applFreqDic["seg"]);
            }
          
            if (applFreqDic.ContainsKey("freq") == true)
            {
              saleInfo.mSaleFreq = System.Convert.ToInt32(applFreqDic["freq"]);
            }

            if (applFreqDic.ContainsKey("dura") == true)
            {
              saleInfo.mSaleDur = System.Convert.ToInt32(applFreqDic["dura"]);
            }
          
            if (applFreqDic.ContainsKey("min_sal_per") == true)
            {
              saleInfo.mSaleMinPerc = System.Convert.ToInt32(applFreqDic["min_sal_per"]);
            }
          
            if (applFreqDic.ContainsKey("max_sal_per") == true)
            {
              saleInfo.mSaleMaxPerc = System.Convert.ToInt32(applFreqDic["max_sal_per"]);
            }

            // Set once per parsed entry, so a key holding an empty array does not count as an
            // override.
            bIsOverride = true;
            mApplSaleInfoOverride.Add(saleInfo);
          }
        }

        if (inJsonValue.ContainsKey("deco_sale_freq") == true)
        {
          List<object> inDecoFreqDic = inJsonValue["deco_sale_freq"] as List<object>;

          for (int loop = 0; loop < inDecoFreqDic.Count; ++loop)
          {
            var decoFreqDic = inDecoFreqDic[loop] as Dictionary<string, object>;

            SCOfferSaleInfo saleInfo = new SCOfferSaleInfo();
            saleInfo.mSaleSeg     = 0;
            saleInfo.mSaleFreq    = 0;
            saleInfo.mSaleDur     = 0;
            saleInfo.mSaleMinPerc = 5;
            saleInfo.mSaleMaxPerc = 25;

            if (decoFreqDic.ContainsKey("seg") == true)
            {
              saleInfo.mSaleSeg = System.Convert.ToInt32(decoFreqDic["seg"]);
            }

            if (decoFreqDic.ContainsKey("freq") == true)
            {
              saleInfo.mSaleFreq = System.Convert.ToInt32(decoFreqDic["freq"]);
            }

            if (decoFreqDic.ContainsKey("dura") == true)
            {
              saleInfo.mSaleDur = System.Convert.ToInt32(decoFreqDic["dura"]);
            }

            if (decoFreqDic.ContainsKey("min_sal_per") == true)
            {
              saleInfo.mSaleMinPerc = System.Convert.ToInt32(decoFreqDic["min_sal_per"]);
            }

            if (decoFreqDic.ContainsKey("max_sal_per") == true)
            {
              saleInfo.mSaleMaxPerc = System.Convert.ToInt32(decoFreqDic["max_sal_per"]);
            }

            bIsOverride = true;
            mDecoSaleInfoOverride.Add(saleInfo);
          }
        }

        // Reports one of two labels to SCEventManager: the first when at least one override entry
        // was parsed in either category, otherwise the second.
        if (bIsOverride == true)
        {
          SCEventManager.Instance.SetRobinhoodConfigOverrideCustomDimension("Robinhood_Sales_Service");
        }
        else
        {
          SCEventManager.Instance.SetRobinhoodConfigOverrideCustomDimension("Default_Config");
        }
      }
    }

    /// <summary>
    /// True when the base list has an entry for this segment, or when any Appl override exists,
    /// whatever its segment.
    /// </summary>
    public bool HasAnyApplOfferForSegment(int inSegment)
    {
      bool bAnyAppl = false;

      foreach (var info in mApplSaleInfo)
      {
        if (info.mSaleSeg == inSegment)
        {
          bAnyAppl = true;
          break;
        }
      }

      if (mApplSaleInfoOverride.Count > 0)
      {
        bAnyAppl = true;
      }

      return bAnyAppl;
    }

    /// <summary>
    /// With base entries [{seg 1, freq 7200}] and no overrides, segment 1 gives 7200 and segment 2
    /// gives the default 60*5*60 = 18000. Once one override with freq 900 is loaded, every segment
    /// gets 900.
    /// </summary>
    public int GetApplFreqForSegment(int inSegment)
    {
      int iResponse = 60 * 5 * 60;

      foreach (var info in mApplSaleInfo)
      {
        if (info.mSaleSeg == inSegment)
        {
          iResponse = info.mSaleFreq;
          break;
        }
      }

      if (mApplSaleInfoOverride.Count > 0)
      {
        iResponse = mApplSaleInfoOverride[0].mSaleFreq;
      }

      return iResponse;
    }

    /// <summary>
    /// Default when no segment matches is 60*60 = 3600; an override still replaces it.
    /// </summary>
    public int GetApplDuraForSegment(int inSegment)
    {
      int iResponse = 60 * 60;

      foreach (var info in mApplSaleInfo)
      {
        if (info.mSaleSeg == inSegment)
        {
          iResponse = info.mSaleDur;
          break;
        }
      }

      if (mApplSaleInfoOverride.Count > 0)
      {
        iResponse = mApplSaleInfoOverride[0].mSaleDur;
      }

      return iResponse;
    }

    /// <summary>
    /// Default is 5, the same as the parse-time default for a missing min_sal_per.
    /// </summary>
    public int GetApplMinPercForSegment(int inSegment)
    {
      int iResponse = 5;

      foreach (var info in mApplSaleInfo)
      {
        if (info.mSaleSeg == inSegment)
        {
          iResponse = info.mSaleMinPerc;
          break;
        }
      }

      if (mApplSaleInfoOverride.Count > 0)
      {
        iResponse = mApplSaleInfoOverride[0].mSaleMinPerc;
      }

      return iResponse;
    }

    public int GetApplMaxPercForSegment(int inSegment)
    {
      int iResponse = 25;

      foreach (var info in mApplSaleInfo)
      {
        if (info.mSaleSeg == inSegment)
        {
          iResponse = info.mSaleMaxPerc;
          break;
        }
      }

      if (mApplSaleInfoOverride.Count > 0)
      {
        iResponse = mApplSaleInfoOverride[0].mSaleMaxPerc;
      }

      return iResponse;
    }

    /// <summary>
    /// Mirrors HasAnyApplOfferForSegment over the Deco lists.
    /// </summary>
    public bool HasAnyDecoOfferForSegment(int inSegment)
    {
      bool bAnyDeco = false;

      foreach (var info in mDecoSaleInfo)
      {
        if (info.mSaleSeg == inSegment)
        {
          bAnyDeco = true;
          break;
        }
      }

      if (mDecoSaleInfoOverride.Count > 0)
      {
        bAnyDeco = true;
      }

      return bAnyDeco;
    }

    /// <summary>
    /// Mirrors GetApplFreqForSegment over the Deco lists, with the same 18000 default.
    /// </summary>
    public int GetDecoFreqForSegment(int inSegment)
    {
      int iResponse = 60 * 5 * 60;

      foreach (var info in mDecoSaleInfo)
      {
        if (info.mSaleSeg == inSegment)
        {
          iResponse = info.mSaleFreq;
          break;
        }
      }

      if (mDecoSaleInfoOverride.Count > 0)
      {
        iResponse = mDecoSaleInfoOverride[0].mSaleFreq;
      }

      return iResponse;
    }

    public int GetDecoDuraForSegment(int inSegment)
    {
      int iResponse = 60 * 60;

      foreach (var info in mDecoSaleInfo)
      {
        if (info.mSaleSeg == inSegment)
        {
          iResponse = info.mSaleDur;
          break;
        }
      }

      if (mDecoSaleInfoOverride.Count > 0)
      {
        iResponse = mDecoSaleInfoOverride[0].mSaleDur;
      }

      return iResponse;
    }

    public int GetDecoMinPercForSegment(int inSegment)
    {
      int iResponse = 5;

      foreach (var info in mDecoSaleInfo)
      {
        if (info.mSaleSeg == inSegment)
        {
          iResponse = info.mSaleMinPerc;
          break;
        }
      }

      if (mDecoSaleInfoOverride.Count > 0)
      {
        iResponse = mDecoSaleInfoOverride[0].mSaleMinPerc;
      }

      return iResponse;
    }

    /// <summary>
    /// The fallback of 40 applies only when no base Deco entry matches. A matching entry that
    /// omitted max_sal_per carries 25 from parsing instead.
    /// </summary>
    public int GetDecoMaxPercForSegment(int inSegment)
    {
      int iResponse = 40;

      foreach (var info in mDecoSaleInfo)
      {
        if (info.mSaleSeg == inSegment)
        {
          iResponse = info.mSaleMaxPerc;
          break;
        }
      }

      if (mDecoSaleInfoOverride.Count > 0)
      {
        iResponse = mDecoSaleInfoOverride[0].mSaleMaxPerc;
      }

      return iResponse;
    }
  }
}
