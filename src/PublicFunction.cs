/*
 * Static helpers: two in-place sorts for int lists, conversion from degrees to radians, a
 * line-plane intersection, a mapping of a position from one camera to another, number text with
 * thousands separators, a conversion from seconds to diamonds, and a check of the screen aspect
 * against the design resolution.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

public class PublicFunction {
	/// <summary>
	/// Sorts list[left..right] in place, so call it with 0 and Count - 1. list[left] is the pivot,
	/// and the two scans fill the hole it leaves. For 3, 1, 4, 2 the first pass ends as 2, 1, 3, 4
	/// with the pivot at index 2, and then each side is sorted recursively.
	/// </summary>
	public static void QSortListInt(ref List<int> list, int left, int right)
	{
		if (left >= right)
			return;
		/*基准数*/
		int bound = list[left];
		int l = left, r = right;
		while (l < r)
		{
			/*从后往前找到比基准数小的数*/
			while (l < r && list[r] >= bound)
				r--;
			/*移动比基准数小的数到左边*/
			list[l] = list[r];
			/*从前往后找到比基准数大的数*/
			while (l < r && list[l] <= bound)
				l++;
			/*移动比基准数大的数到右边*/
			list[r] = list[l];
		}
		/*基准数归位*/
		list[l] = bound;
		QSortListInt(ref list, left, l - 1);
		QSortListInt(ref list, l + 1, right);
	}

	/// <summary>
	/// At each position it finds the smallest value from there to the end of the list and swaps it
	/// in. For 3, 1, 2 the passes give 1, 3, 2 and then 1, 2, 3.
	/// </summary>
	public static void BubblingSortListInt(ref List<int> list, int left, int right){
		int count = list.Count;
		for (int i = 0; i < list.Count; i++) {
			int tempData = list [i];
			int tempIdx = i;
			for (int j = i+1; j < list.Count; j++) {
				if (list [j] < tempData) {
					tempData = list [j];
					tempIdx = j;
				}
			}
			list [tempIdx] = list [i];
			list [i] = tempData;
		}
	}
	//角度制 转换为 Arc 弧度制
	public static float GetArcValue(float angle){
		return Mathf.PI * angle / 180.0f;
	}

	public static Vector3 GetIntersectWithLineAndPlane(Vector3 point,Vector3 direct,Vector3 planeNormal,Vector3 planePoint){
		// Take point (0,5,0), direct (0,-1,0), normal (0,1,0) and a plane through the origin. Then
		// d = -5 / -1 = 5 and the result is the origin. A direct parallel to the plane makes the
		// divisor 0, and the result is infinite or NaN.
		float d=Vector3.Dot(planePoint-point,planeNormal)/Vector3.Dot(direct,planeNormal);
		return d*direct.normalized+point;
	}

	public static Vector3 GetFollowPosWithDiffCamera(Vector3 targetObjWorldPos, Camera targetsCamera, Camera followCamera){
		// The viewport point keeps the distance from the first camera in z, so the result lies
		// that same distance in front of followCamera.
		Vector3 viewport = targetsCamera.WorldToViewportPoint (targetObjWorldPos);
		Vector3 result = followCamera.ViewportToWorldPoint (viewport);
		return result;
	}
	/// <summary>
	/// For 1234567 the loop peels off 567 and then 234, zero-padding each to three digits with a
	/// leading comma, and finally 1, which gives 1,234,567. An input of 0 gives 0.
	/// </summary>
	public static string ConvertNumToScientific(int num) {
		StringBuilder builder = new StringBuilder();
		while (true) {
			int highValue = num / 1000;
			int highOffset = num - highValue*1000;
			num = highValue;
			if(num > 0){
				builder.Insert(0,String.Format("{0:D3}",highOffset));
				builder.Insert(0,",");
			}else{
				builder.Insert(0, highOffset.ToString());
				break;
			}
		}
		return builder.ToString();
	}

	/// <summary>
	/// Rounds up to whole diamonds. At a rate of 60, 120 seconds costs 2 and 121 seconds costs 3.
	/// </summary>
	public static int TimeConverToDimonds(float senconds){
		if (senconds <= 0) {
			return 0;
		}
		if (senconds % GameConfig.timeConvertPerDimond == 0) {
			return (int)(senconds / GameConfig.timeConvertPerDimond);
		}
		return (int)(senconds/GameConfig.timeConvertPerDimond) + 1;
	}

	public static bool IsWidthMatch(){
		float designWidthScaleHeight = GameConfig.designResolution.x/GameConfig.designResolution.y;
		float realSceenScaleHeight = Mathf.Floor (Screen.width) / Mathf.Floor (Screen.height);
		// True when the screen's width-to-height ratio is no larger than the design ratio.
		if (realSceenScaleHeight <= designWidthScaleHeight) {
			return true;
		}
		return false;
	}
}
