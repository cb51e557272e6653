using System;
using UnityEngine;

/// <summary>
/// The garage's category strip: one element per VehicleCategory, in enum order, with the current
/// one magnified. Scrolling moves to the next or previous category that has cars and shows it in
/// the garage.
/// </summary>
public class UIMagnifyScroller : MonoBehaviour
{
	public static UIMagnifyScroller _inst;

	[Tooltip("Holds one element per VehicleCategory, in enum order.")]
	public Transform content;
	public float magnifiedScale = 1.2f;

	int _currentElementNum;

	public int currentElementNum
	{
		get
		{
			return _currentElementNum;
		}
		set
		{
			_currentElementNum = value;
			Magnify();
		}
	}

	void Awake()
	{
		_inst = this;
	}

	void Start()
	{
		currentElementNum = GetCategoryNumberForGarage(EnumHelper.ToEnum<VehicleCategory>(RALVENIXGameConstants.CurrentCarCategory, VehicleCategory.SUV));
	}

	public int GetCategoryNumberForGarage(VehicleCategory category)
	{
		return (int)category;
	}

	public void ScrollNext()
	{
		Scroll(1);
	}

	public void ScrollPrev()
	{
		Scroll(-1);
	}

	void Scroll(int step)
	{
		int count = Enum.GetValues(typeof(VehicleCategory)).Length;
		int next = currentElementNum;
		// Categories without cars are skipped.
		for (int i = 0; i < count; i++)
		{
			next = (int)Mathf.Repeat(next + step, count);
			if (CarDynamicData.carDynamicData.SortedCategoryCars[next]._SortedCarsList.Count > 0)
			{
				break;
			}
		}
		currentElementNum = next;
		BaseGarage._inst.SetCarCategory(((VehicleCategory)next).ToString());
	}

	void Magnify()
	{
		if (content == null)
		{
			return;
		}
		for (int i = 0; i < content.childCount; i++)
		{
			content.GetChild(i).localScale = Vector3.one * (i == _currentElementNum ? magnifiedScale : 1f);
		}
	}
}
