/*
 * Loads Spine character prefabs by parsing a character name into category, fitness and role
 * tokens, places each instance under a caller's parent through an extra pivot object, and keys it
 * by an integer character id. mCharacters and mCharactersGroups share those ids. LoadCharacter
 * fills both maps. The animation, loop, handler and outfit methods look up mCharacters and do
 * nothing for an unknown id, while the category and role getters read mCharactersGroups.
 * LoadCharacter must run before the other per-id calls, and UnloadAllObjectsFor drops both entries
 * so the next load of that id builds a new object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SCUnityCharacterLoader : MonoBehaviour
{
	/// <summary>
	/// Prefab list searched by exact GameObject name in GetCharacterPrefab; it must not be empty,
	/// because Init takes the stored index modulo its count and an empty list would divide by zero.
	/// </summary>
	public List<GameObject> mCharactersGO;

	public Dictionary<int, SCSpineCharacterObject> mCharacters;

	private static SCUnityCharacterLoader _instance;

	/// <summary>
	/// Index of the fallback prefab used when a name has no matching prefab; it is chosen once per
	/// Init from the value saved in PlayerPrefs.
	/// </summary>
	private int mCharacterIndex;

	public SCUnityCharacterLoader.SpineAnimationHandler mAnimEnd;

	/// <summary>
	/// Parsed category, fitness and role of each loaded id, kept apart from mCharacters and
	/// replaced whenever an id is freshly loaded.
	/// </summary>
	private Dictionary<int, StarChef.SCCharacterGroup> mCharactersGroups;

	private void Awake()
	{
		// A second loader destroys its own GameObject and leaves the first as the singleton; Init
		// still runs in both branches.
		if (null != _instance)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			_instance = this;
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
		this.Init();
	}

	private void Init()
	{
		this.mCharacters = new Dictionary<int, SCSpineCharacterObject>();
		// GetInt returns 0 when the key is absent. The value is saved one higher and only wrapped
		// on the next read, so successive runs cycle through the prefabs: with 3 prefabs and a
		// stored 4, this run uses 4 % 3 = 1 and saves 2.
		this.mCharacterIndex = PlayerPrefs.GetInt("CharacterIndex");
		this.mCharacterIndex %= this.mCharactersGO.Count;
		PlayerPrefs.SetInt("CharacterIndex", this.mCharacterIndex + 1);
		this.mCharactersGroups = new Dictionary<int, StarChef.SCCharacterGroup>();
	}

	/// <summary>
	/// Forgets every loaded character but keeps mCharactersGroups and leaves the instantiated
	/// objects in the scene.
	/// </summary>
	public void DeleteInstance()
	{
		this.mCharacters.Clear();
	}

	public static SCUnityCharacterLoader Instance
	{
		get
		{
			return SCUnityCharacterLoader._instance;
		}
	}

	/// <summary>
	/// Does nothing for a null parent. An id that is already loaded reuses its object and only gets
	/// the new sorting layer and animation; a new id builds the chain parentObj, SpinePivot,
	/// character that GetCharacterElement later walks back up.
	/// </summary>
	public void LoadCharacter(int inCharId, string inCharName, GameObject parentObj, string storingLayer)
	{
		if (parentObj != null)
		{
			SCSpineCharacterObject charObj = null;
			if (this.mCharacters.ContainsKey(inCharId))
			{
				charObj = this.mCharacters[inCharId];
			}
			else
			{
				string objName = string.Empty;
				StarChef.SCCharacterGroup charGroup = null;
				// inCharName goes by ref because GetCharacterPrefab may strip a trailing number
				// from an outsider's name before it is used below as the animation request.
				GameObject characterPrefab = this.GetCharacterPrefab(ref inCharName, out objName, out charGroup);
				GameObject characterGO = UnityEngine.Object.Instantiate(characterPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				charObj = characterGO.GetComponent<SCSpineCharacterObject>();
				characterGO.AddComponent<SpineController>();
				// This name must be a prefix of later animation requests, since PlaySpineAnim cuts
				// name.Length + 1 characters off them.
				characterGO.name = objName;
				GameObject pivotGO = new GameObject("SpinePivot");
				characterGO.transform.SetParent(pivotGO.transform);
				// With worldPositionStays false the new pivot keeps its zero local offset under
				// the parent instead of keeping its world position.
				pivotGO.transform.SetParent(parentObj.transform, false);
				charObj.SetPivotGO(pivotGO.transform);
				this.mCharacters.Add(inCharId, charObj);
				// A group can be left for this id, for example after DeleteInstance, which clears
				// only mCharacters; it is removed first so Add does not throw on a duplicate key.
				if (this.mCharactersGroups.ContainsKey(inCharId))
				{
					this.mCharactersGroups.Remove(inCharId);
				}
				this.mCharactersGroups.Add(inCharId, charGroup);
			}
			charObj.SetSortingLayer(storingLayer);
			// The full character name doubles as the animation request, so it must carry an
			// animation part after the object name and a separator.
			this.PlaySpineAnim(inCharName, charObj, false);
		}
	}

	/// <summary>
	/// Unknown ids are ignored; with isPause true the character pauses and anim is not used.
	/// </summary>
	public void PlayAnimation(string anim, int inCharId, bool isPause = false)
	{
		SCSpineCharacterObject charObj = null;
		if (this.mCharacters.ContainsKey(inCharId))
		{
			charObj = this.mCharacters[inCharId];
		}
		if (null != charObj)
		{
			this.PlaySpineAnim(anim, charObj, isPause);
		}
	}

	public void StopAnimation(int inCharId)
	{
		SCSpineCharacterObject charObj = null;
		if (this.mCharacters.ContainsKey(inCharId))
		{
			charObj = this.mCharacters[inCharId];
		}
		if (null != charObj)
		{
			charObj.StopAnimation();
		}
	}

	public void StartAnimation(int inCharId)
	{
		SCSpineCharacterObject charObj = null;
		if (this.mCharacters.ContainsKey(inCharId))
		{
			charObj = this.mCharacters[inCharId];
		}
		if (null != charObj)
		{
			charObj.StartAnimation();
		}
	}

	public void SpineAnimationCompleted()
	{
		if (this.mAnimEnd != null)
		{
			this.mAnimEnd();
		}
	}

	public void SetLoop(int inCharId, bool loop)
	{
		SCSpineCharacterObject charObj = null;
		if (this.mCharacters.ContainsKey(inCharId))
		{
			charObj = this.mCharacters[inCharId];
		}
		if (null != charObj)
		{
			charObj.SetLoop(loop);
		}
	}

	public void SetCompleteHandler(int inCharId, Action complteHandler)
	{
		SCSpineCharacterObject charObj = null;
		if (this.mCharacters.ContainsKey(inCharId))
		{
			charObj = this.mCharacters[inCharId];
		}
		if (null != charObj)
		{
			charObj.SetCompleteHandler(complteHandler);
		}
	}

	/// <summary>
	/// animToPlay must begin with the character object's name and one separator. For
	/// "f_slim_cust_idle" on an object named "f_slim_cust" (11 characters), the substring from
	/// index 12 gives "idle".
	/// </summary>
	private void PlaySpineAnim(string animToPlay, SCSpineCharacterObject charObj, bool isPause = false)
	{
		if (charObj != null)
		{
			if (!isPause)
			{
				string animName = animToPlay.Substring(charObj.name.Length + 1);
				// A trailing "_r" moves to the front: in "walk_r" the last "_r" is at 4 and the
				// length 6 is at most 4 + 2, so it becomes "r_walk"; "walk_run" (length 8) is left
				// alone.
				int suffixIndex = animName.LastIndexOf("_r");
				if (suffixIndex != -1 && animName.Length <= suffixIndex + 2)
				{
					animName = "r_" + animName.Substring(0, suffixIndex);
				}
				charObj.PlayAnimation(animName);
			}
			else
			{
				charObj.PauseAnimation();
			}
		}
	}

	/// <summary>
	/// Splits characterName at underscores into category, optional fitness and role, builds the
	/// prefab key from them, and returns the matching prefab or the rotating fallback. The category
	/// and role tokens must each be followed by another "_", or IndexOf returns -1 and Substring
	/// throws. CharName receives the object name, which differs from the key only for numbered
	/// gardeners.
	/// </summary>
	private GameObject GetCharacterPrefab(ref string characterName, out string CharName, out StarChef.SCCharacterGroup charGroup)
	{
		GameObject prefab = null;
		string charKey = string.Empty;
		StarChef.SCCharacterGroup group = new StarChef.SCCharacterGroup();
		group.mCharacterName = characterName;
		int sepIndex = characterName.IndexOf("_");
		string token = characterName.Substring(0, sepIndex);
		if (token == "f")
		{
			group.mCharacterCategory = StarChef.SCCharacterCategory.Female;
		}
		else if (token == "m")
		{
			group.mCharacterCategory = StarChef.SCCharacterCategory.Male;
		}
		else
		{
			group.mCharacterCategory = StarChef.SCCharacterCategory.None;
		}
		// The category token joins the key even when it is neither f nor m.
		charKey += token;
		int startIndex = sepIndex + 1;
		sepIndex = characterName.IndexOf("_", startIndex + 1);
		token = characterName.Substring(startIndex, sepIndex - startIndex);
		if (token == "slim")
		{
			group.mCharacterFitness = StarChef.SCCharacterFitness.Slim;
		}
		else if (token == "fat")
		{
			group.mCharacterFitness = StarChef.SCCharacterFitness.Fat;
		}
		else
		{
			group.mCharacterFitness = StarChef.SCCharacterFitness.None;
			// Without a fitness token the cursor rewinds so the same token is read again as the
			// role: in "m_chef_2_idle" the token "chef" fails here and is matched below.
			sepIndex = startIndex - 1;
			token = string.Empty;
		}
		if (!string.IsNullOrEmpty(token))
		{
			charKey = charKey + "_" + token;
		}
		startIndex = sepIndex + 1;
		sepIndex = characterName.IndexOf("_", startIndex + 1);
		token = characterName.Substring(startIndex, sepIndex - startIndex);
		if (token == "cust")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.Customer;
		}
		else if (token == "chef")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.Chef;
		}
		else if (token == "cleaner")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.Cleaner;
		}
		else if (token == "waiter")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.Waiter;
		}
		else if (token == "gard")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.Gardener;
		}
		else if (token == "kid")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.Kid;
		}
		else if (token == "outsider")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.Outsider;
		}
		else if (token == "linecook")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.LineCook;
		}
		else if (token == "singer")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.Singer;
		}
		else if (token == "bartender")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.BarTender;
		}
		else if (token == "deliveryboy")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.DeliveryBoy;
		}
		else if (token == "kathy")
		{
			group.mCharacterRole = StarChef.SCCharacterRole.Caterer;
		}
		else
		{
			group.mCharacterRole = StarChef.SCCharacterRole.None;
		}
		string suffix = string.Empty;
		// Chefs, waiters, gardeners and kids without a fitness token carry a number token after
		// the role. Tracing "m_chef_2_idle": numberPart is "2", suffix is "_2", and the key
		// becomes "m_chef_2". For waiters and gardeners, a number that is missing, unparsable or 0
		// adds no suffix.
		if (group.mCharacterFitness == StarChef.SCCharacterFitness.None && (group.mCharacterRole == StarChef.SCCharacterRole.Chef || group.mCharacterRole == StarChef.SCCharacterRole.Waiter || group.mCharacterRole == StarChef.SCCharacterRole.Gardener || group.mCharacterRole == StarChef.SCCharacterRole.Kid))
		{
			startIndex = sepIndex + 1;
			sepIndex = characterName.IndexOf("_", startIndex + 1);
			string numberPart = string.Empty;
			if (sepIndex != -1)
			{
				numberPart = characterName.Substring(startIndex, sepIndex - startIndex);
			}
			if (group.mCharacterRole == StarChef.SCCharacterRole.Waiter || group.mCharacterRole == StarChef.SCCharacterRole.Gardener)
			{
				int number = 0;
				int.TryParse(numberPart, out number);
				if (number != 0)
				{
					suffix = "_" + numberPart;
				}
			}
			else if (group.mCharacterRole == StarChef.SCCharacterRole.Chef || group.mCharacterRole == StarChef.SCCharacterRole.Kid)
			{
				// Chef and kid always append the next token, even when it is empty or not a
				// number.
				suffix = "_" + numberPart;
			}
			// Gardeners share one prefab: "m_gard_3_idle" looks up "m_gard", and the "_3" suffix
			// is added back to CharName only if that prefab is found.
			if (group.mCharacterRole == StarChef.SCCharacterRole.Gardener)
			{
				charKey = charKey + "_" + token;
			}
			else
			{
				charKey = charKey + "_" + token + suffix;
				suffix = string.Empty;
			}
		}
		else
		{
			charKey = charKey + "_" + token;
		}
		prefab = this.mCharactersGO.Find((GameObject item) => item.name == charKey);
		CharName = charKey;
		// CharName still holds the parsed key when the fallback prefab is used, and the group
		// keeps the parsed values.
		if (null == prefab)
		{
			prefab = this.mCharactersGO[this.mCharacterIndex];
		}
		else if (group.mCharacterRole == StarChef.SCCharacterRole.Gardener)
		{
			CharName = charKey + suffix;
		}
		else if (group.mCharacterRole == StarChef.SCCharacterRole.Outsider)
		{
			// For an outsider, a nonzero numeric last token is dropped from the caller's name:
			// "f_outsider_idle_2" becomes "f_outsider_idle", so the animation played is "idle".
			string lastPart = characterName.Substring(characterName.LastIndexOf("_") + 1);
			int lastNumber = 0;
			int.TryParse(lastPart, out lastNumber);
			if (lastNumber != 0)
			{
				characterName = characterName.Substring(0, characterName.LastIndexOf("_"));
			}
		}
		charGroup = group;
		return prefab;
	}

	public void ApplyOutfitsForCharacter(int inCharId, StarChef.SCOutfitSetInfo inOutfitId)
	{
		SCSpineCharacterObject charObj = null;
		if (this.mCharacters.ContainsKey(inCharId))
		{
			charObj = this.mCharacters[inCharId];
		}
		if (charObj != null)
		{
			charObj.AssignSkins(inOutfitId);
		}
	}

	/// <summary>
	/// Returns None for an id that was never loaded or has been unloaded, as GetCharacterRole does.
	/// </summary>
	public StarChef.SCCharacterCategory GetCharacterCategory(int inCharId)
	{
		StarChef.SCCharacterCategory result = StarChef.SCCharacterCategory.None;
		StarChef.SCCharacterGroup group = null;
		this.mCharactersGroups.TryGetValue(inCharId, out group);
		if (group != null)
		{
			result = group.mCharacterCategory;
		}
		return result;
	}

	public StarChef.SCCharacterRole GetCharacterRole(int inCharId)
	{
		StarChef.SCCharacterRole result = StarChef.SCCharacterRole.None;
		StarChef.SCCharacterGroup group = null;
		this.mCharactersGroups.TryGetValue(inCharId, out group);
		if (group != null)
		{
			result = group.mCharacterRole;
		}
		return result;
	}

	/// <summary>
	/// Only forgets the id; the character's GameObject is not destroyed here, and a later
	/// LoadCharacter with this id builds a new one.
	/// </summary>
	public void UnloadAllObjectsFor(int inCharId)
	{
		if (this.mCharacters.ContainsKey(inCharId))
		{
			this.mCharacters.Remove(inCharId);
		}
		if (this.mCharactersGroups.ContainsKey(inCharId))
		{
			this.mCharactersGroups.Remove(inCharId);
		}
	}

	/// <summary>
	/// Loads the character into a parent object and draws it on the sorting layer of the parent's
	/// render element.
	/// </summary>
	public void LoadCharacter(GameObject parentObj, int inCharId, string inCharName)
	{
		// parentObj must not be null here, since GetComponent is called on it before the other
		// overload's null check. Without a CRenderElement the default layer name is used.
		Neuron.CRenderElement parentElement = parentObj.GetComponent<Neuron.CRenderElement>();
		this.LoadCharacter(inCharId, inCharName, parentObj, (parentElement != null) ? parentElement.SortingLayer : Neuron.CRenderElement.k_LayerNameDefault);
	}

	/// <summary>
	/// The render element the character was loaded into (the parent of its pivot), or null.
	/// </summary>
	public Neuron.CRenderElement GetCharacterElement(int inCharId)
	{
		SCSpineCharacterObject charObj = null;
		this.mCharacters.TryGetValue(inCharId, out charObj);
		// These checks follow the hierarchy LoadCharacter builds: the character, then its
		// SpinePivot, then the parent object.
		if (charObj == null || charObj.transform.parent == null || charObj.transform.parent.parent == null)
		{
			return null;
		}
		return charObj.transform.parent.parent.GetComponent<Neuron.CRenderElement>();
	}

	/// <summary>
	/// Plays the animation, looping or once; inSelector gets the character's element each time
	/// the animation completes.
	/// </summary>
	public void LoadAnimationForCharacter(int inCharId, string inAnimName, bool shouldLoop, Neuron.AniamtionSelector inSelector = null)
	{
		// The animation starts before the loop flag and handler are set. Without a selector, the
		// character keeps whatever complete handler it already had.
		this.PlayAnimation(inAnimName, inCharId, false);
		this.SetLoop(inCharId, shouldLoop);
		if (inSelector != null)
		{
			// The lambda captures the id and looks the element up only when the animation
			// completes, so it passes null if the id has been unloaded by then.
			this.SetCompleteHandler(inCharId, () => inSelector(this.GetCharacterElement(inCharId)));
		}
	}

	public delegate void SpineAnimationHandler();
}
