/*
 * Looks up UI sprites and textures by name from asset bundles through BundleManager, behind a
 * lazily created shared instance. Most atlas getters load every sprite of one atlas path into an
 * array field on first use, then return the first sprite whose name matches exactly. A miss is
 * logged and gives null rather than throwing. The id-based getters pick a name prefix from the id
 * range and route to the monster or card atlas. Single textures and load images are fetched one at
 * a time by a "folder:name" path, and map atlases are loaded again on every call.
 */
using System.Linq;
using UnityEngine;

public class LoadAllSprite
{
    /// <summary>
    /// Each atlas array stays null until its getter first runs, and after that it holds the full
    /// sprite set for the life of the instance.
    /// </summary>
    Sprite[] _cardAtlas;
    Sprite[] _monsterAtlas;
    Sprite[] _characterAtlas;
    Sprite[] _inGameAtlas;
    Sprite[] _lobbyAtlas;
    Sprite[] _emoticonAtlas;
	Sprite[] _craftAtlas;
	Sprite[] _flagAtlas;
	
    #region SingleTone
    /// <summary>
    /// Created on the first read of Instance; the public constructor still allows separate
    /// instances, each with its own caches.
    /// </summary>
    static LoadAllSprite _instance;
    public LoadAllSprite() { }
    public static LoadAllSprite Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LoadAllSprite();
            }
            return _instance;
        }
    }
    #endregion
	

    /// <summary>
    /// Ids from 100 up to 9999 are monsters and are read from the monster atlas; any other id,
    /// negatives included, is a card. For example, 150 gives "MonsterAtlas_150", while 99 and 10000
    /// give "CardAtlas_99" and "CardAtlas_10000".
    /// </summary>
    public Sprite GetMonsterOrSkillAtlas(int id)
    {
        bool bIsMonster = 100 <= id && id < 10000;
        string spriteName = bIsMonster ? "MonsterAtlas_" + id : "CardAtlas_" + id;

        if (bIsMonster)
            return GetMonsterAtlas(spriteName);
        else
            return GetCardAtlas(spriteName);
    }

    /// <summary>
    /// Uses the same range split with a "_gray_" infix, so 20001 looks up "CardAtlas_gray_20001" in
    /// the card atlas.
    /// </summary>
    public Sprite GetMonsterOrSkillAtlas_Gray(int id)
    {
        bool bIsMonster = 100 <= id && id < 10000;
        string spriteName = bIsMonster ? "MonsterAtlas_gray_" + id : "CardAtlas_gray_" + id;

        if (bIsMonster)
            return GetMonsterAtlas(spriteName);
        else
            return GetCardAtlas_Gray(spriteName);
    }

    /// <summary>
    /// Non-monster ids are rejected with a logged error and null before any atlas is loaded.
    /// </summary>
    public Sprite GetMonsterHeadAtlas(int id)
    {
        bool bIsMonster = 100 <= id && id < 10000;
        if (!bIsMonster)
        {
            Debug.LogError("[GetMonsterHeadAtlas] no monster id : " + id);
            return null;
        }
        string spriteName = "MonsterAtlas_head_" + id;

        return GetMonsterAtlas(spriteName);
    }

    public Sprite GetCardAtlas(string spriteName)
    {
        Sprite returnSprite = null;
        if (_cardAtlas == null)
        {
			_cardAtlas = BundleManager.LoadAllSprites("ui/atlas/card_atlas");
        }
		
		// First throws when no sprite matches, and the catch turns that into a logged error and a
		// null result; if several sprites share the name, the first in atlas order wins.
		try {
			returnSprite = _cardAtlas.Where(a => a.name == spriteName).First();
		}
		catch {
			Debug.LogError(string.Format("{0} can't find texture", spriteName));
		}
		
        return returnSprite;
    }

    public Sprite GetMonsterAtlas(string spriteName)
    {
        Sprite returnSprite = null;
        if (_monsterAtlas == null)
        {
			_monsterAtlas = BundleManager.LoadAllSprites("ui/atlas/monster_atlas");
        }

		try {
			returnSprite = _monsterAtlas.Where(a => a.name == spriteName).First();
		}
		catch {
			Debug.LogError(string.Format("{0} can't find texture", spriteName));
		}
		
        return returnSprite;
    }


    /// <summary>
    /// Gray card sprites live in the same card atlas; only the name passed in differs.
    /// </summary>
    Sprite GetCardAtlas_Gray(string spriteName)
	{
        return GetCardAtlas(spriteName);
    }

    public Sprite GetUIAtlas(string spriteName)
    {
        Sprite returnSprite = null;
        if (_inGameAtlas == null)
        {
			_inGameAtlas = BundleManager.LoadAllSprites("ui/atlas/in_game_atlas");
        }

		try {
			returnSprite = _inGameAtlas.Where(a => a.name == spriteName).First();
		}
		catch {
			Debug.LogError(string.Format("{0} can't find texture", spriteName));
		}
		
        return returnSprite;
    }
	
    public Sprite GetLobbyUIAtlas(string spriteName)
    {
        Sprite returnSprite = null;
        if (_lobbyAtlas == null)
        {
			_lobbyAtlas = BundleManager.LoadAllSprites("ui/atlas/lobby_atlas");
        }

		try {
			returnSprite = _lobbyAtlas.Where(a => a.name == spriteName).First();
		}
		catch {
			Debug.LogError(string.Format("{0} can't find texture", spriteName));
		}
		
        return returnSprite;
    }
	
    public Sprite GetCraftUIAtlas(string spriteName)
    {
        Sprite returnSprite = null;
        if (_craftAtlas == null)
        {
			_craftAtlas = BundleManager.LoadAllSprites("ui/atlas/craft_atlas");
        }

		try {
			returnSprite = _craftAtlas.Where(a => a.name == spriteName).First();
		}
		catch {
			Debug.LogError(string.Format("{0} can't find texture", spriteName));
		}
		
        return returnSprite;
    }

    /// <summary>
    /// Loads one sprite rather than an atlas, so nothing is cached; any exception from the load is
    /// logged and null is returned.
    /// </summary>
    public Sprite GetLoadImage(string spriteName)
    {
        Sprite sprite = null;
        try
        {
            sprite = BundleManager.Load<Sprite>(string.Format("ui/load_images:{0}", spriteName));
        }
        catch
        {
            Debug.LogError(string.Format("{0} can't find texture", spriteName));
        }
        return sprite;
    }

    public Sprite GetEmoticonAtlas(string spriteName)
    {
        Sprite returnSprite = null;
        if (_emoticonAtlas == null)
        {
			_emoticonAtlas = BundleManager.LoadAllSprites("ui/atlas/emoticon_atlas");
        }
        
		try {
			returnSprite = _emoticonAtlas.Where(a => a.name == spriteName).First();
		}
		catch {
			Debug.LogError(string.Format("{0} can't find texture", spriteName));
		}
        return returnSprite;
    }

    public Texture GetMonsterTexture(string textureName)
    {
        Texture texture = null;
        try
        {
            texture = BundleManager.Load<Texture>(string.Format("ui/monster:{0}", textureName));
        }
        catch
        {
            Debug.LogError(string.Format("{0} can't find texture", textureName));
        }
        return texture;
    }

    public Texture GetSummonerTexture(string textureName)
    {
        Texture texture = null;
        try
        {
            texture = BundleManager.Load<Texture>(string.Format("ui/summoner:{0}", textureName));
        }
        catch
        {
            Debug.LogError(string.Format("{0} can't find texture", textureName));
        }
        return texture;
    }

    /// <summary>
    /// Takes the bundle path exactly as given, with no folder prefix added.
    /// </summary>
    public Texture GetTexture(string textureName)
    {
        Texture texture = null;
        try
        {
            texture = BundleManager.Load<Texture>(textureName);
        }
        catch
        {
            Debug.LogError(string.Format("{0} can't find texture", textureName));
        }
        return texture;
    }

    public Sprite GetMapAtlas(string spriteName, string mapId)
    {
        Sprite returnSprite = null;
        // Replace is case-sensitive and runs before lowercasing, so "InGame_Forest" becomes
        // "map_Forest_atlas" and then the path "ui/atlas/map_forest_atlas". The array is local, so
        // every call loads the atlas again.
        string atlasName = mapId.Replace("InGame", "map") + "_atlas";
        Sprite[] mapAtlas = BundleManager.LoadAllSprites("ui/atlas/" + atlasName.ToLower());

        try {
    			returnSprite = mapAtlas.Where(a => a.name == spriteName).First();
        }
        catch {
    		    Debug.LogError(string.Format("{0} can't map texture, {1}", spriteName, mapId));
    	  }
        return returnSprite;
    }
	
	public Sprite GetFlagAtlas(string spriteName)
    {
        Sprite returnSprite = null;
        if (_flagAtlas == null)
        {
			_flagAtlas = BundleManager.LoadAllSprites("ui/atlas/flag_atlas");
        }

		try {
			returnSprite = _flagAtlas.Where(a => a.name == spriteName).First();
		}
		catch {
			Debug.LogError(string.Format("{0} can't flag atlas", spriteName));
		}
		
        return returnSprite;
    }
}
