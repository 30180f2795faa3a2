/*
 * Field data that links one hero, one staff member and one dish. It also holds an item shoot
 * interval and a treasure chest rate.
 */
using UnityEngine;

public class FieldMetadata : Metadata {
	public string title;
	public int order;
	public HeroMetadata hero;
	public StaffMetadata staff;
	public DishMetadata dish;

	/// <summary>
	/// spawnTreasureChestCoinを計算して参照するのは遅いのでここで計算した値を利用する
	/// </summary>
	public float itemShootInterval = 60.0f;
	public float treasureChestRate = 10.0f;
}
