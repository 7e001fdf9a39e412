/*
 * Builds Resources paths for prefabs, particles and UI sprites from GameConfig.gameName, and loads
 * or instantiates prefabs from them. The Create methods all go through CreatePreb, which loads a
 * GameObject prefab and returns a new instance of it. LoadEquipPrep returns the prefab itself
 * without instantiating it. The sprite-path methods only return strings. For chests, the award
 * path asks GameChestDataManager for the icon that matches the chest's quality.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class ResourceManager:MonoBehaviour{
	public static string pathGamePref = "prefeb/" + GameConfig.gameName + "/game/";
	public static string pathUiPref = "prefeb/" + GameConfig.gameName + "/UI/";
	/// <summary>
	/// Static initialisers run in declaration order, so pathGamePref must stay above the two paths
	/// built from it.
	/// </summary>
	public static string pathSencePref = pathGamePref + "scene/";
	public static string pathGameCorePref = pathGamePref + "core/";
	public static string pathParticlePref = "prefeb/"+ GameConfig.gameName+"/Particles/";
	
	/// <summary>
	/// If no GameObject exists at path, the load yields null and Instantiate throws.
	/// </summary>
	static GameObject CreatePreb(string path){
		UnityEngine.Object pic = Resources.Load(path,typeof(GameObject));
		return Instantiate(pic) as GameObject;
	}
	//创建角色装备 table shoe headdress
	public static GameObject CreateEquip(string equipName){
		string path = pathGamePref + "equip/"+equipName;
		return CreatePreb (path);
	}

	public static GameObject CreateParticle(string particleName){
		string path = pathParticlePref + particleName;
		return CreatePreb (path);
	}
	//加载 装备 路径 ? equip/classicArrow"
	public static GameObject LoadEquipPrep(string path){
		string showPath = pathGamePref + "equip/"+path;
		GameObject obj = Resources.Load(showPath,typeof(GameObject)) as GameObject;
		return obj;
	}

	//加载场景
	public static GameObject CreateGameObj(string resName){
		string path = pathGamePref + resName;
		return CreatePreb (path);
	}
	//加载ui
	public static GameObject CreateUiObj(string resName){
		string path = pathUiPref + resName;
		return CreatePreb (path);
	}
	public static GameObject CreateGameObjFullPath(string path){
		return CreatePreb (path);
	}

	public static string GetAwardTypePath(AwardType type,int data = -1){
		switch (type) {
		case AwardType.gold:
			return GetStarUiSpritePath ("Shop/yb_1");
		case AwardType.diamond:
			return GetStarUiSpritePath ("Shop/ty_7");
		case AwardType.strength:
			return GetStarUiSpritePath ("Shop/guanka_9");
		case AwardType.chest:
			// For chests, data is the chest id. Without one, as with the default of -1, there is
			// no icon and an empty path is returned.
			if (data == -1) {
				return string.Empty;
			}
			ChestQuality quality = GameChestDataManager.GetInstance ().GetChestData (data).quality;
			return GameChestDataManager.GetInstance ().GetChestIconPath (quality);
		default:
			return string.Empty;
		}
	}
	//获得大的ui 层的 path
	public static string GetStarUiSpritePath(string uiName){
		// For example, Shop/yb_1 becomes ArcherySprite/ArcheryStar/Shop/yb_1.
		return "ArcherySprite/ArcheryStar/" + uiName;
	}
	//获得装备特征对应的图片路径
	public static string GetEquipCharacterPath(EquipCharacteristic type){
		switch (type) {
		case EquipCharacteristic.addArrow:
			return GetStarUiSpritePath ("equipchrct/ui_dj_j_1");
		case EquipCharacteristic.addPoint:
			return GetStarUiSpritePath ("equipchrct/ui_dj_jf_1");
		case EquipCharacteristic.addTime:
			return GetStarUiSpritePath ("equipchrct/ui_dj_jsj_1");
		case EquipCharacteristic.revive:
			return GetStarUiSpritePath ("equipchrct/ui_dj_fh_1");
		case EquipCharacteristic.addEnergy:
			return GetStarUiSpritePath ("equipchrct/ui_dj_jtl_1");
		case EquipCharacteristic.multiCoinBonus:
			return GetStarUiSpritePath ("equipchrct/ui_dj_jjb_1");
		case EquipCharacteristic.multiDimondBonus:
			return GetStarUiSpritePath ("equipchrct/ui_dj_jzs_1");
		case EquipCharacteristic.increasePower:
			return GetStarUiSpritePath ("equipchrct/ui_dj_ll_1");
		case EquipCharacteristic.increaseBurst:
			return GetStarUiSpritePath ("equipchrct/ui_dj_bq_1");
		}
		return "equipchrct/ui_dj_j_1";
	}
}
