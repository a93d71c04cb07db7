/*
 * Game-wide enumerations and one serializable wrapper, where most enums reserve 0 as Null or NULL
 * for an unset value and number real members from 1.
 */
using UnityEngine;
	
public enum StickColor
{
    Null,

    Red = 1,
    Green = 2,
    Purple = 3,
    Pink = 4,
    Blue = 5,
}

//动物类型
public enum AnimalType
{
    Null,

    Bear = 1,
    Fox = 2,
    Frog = 3,
    Owl = 4,
    Zebra = 5,
}

//瓶子颜色
public enum BottleColor
{
    Null,

    Mutli = 1,  //彩色瓶子

    Pink = 2,
    Red = 3,
    Green = 4,
    Blue = 5,
    Yellow = 6,
    
}

//人物类型
public enum PlayerType
{
    Null,

    Donut = 1,
    Rabbit = 2,
    Cat = 3,
    Mouse = 4,
}

//牧场动物状态
public enum GameRoomAnimalState
{
    Null,
    Wait,
    Walk,
    Cheer,
    climbup,
}

//提示手
public enum HandTipType
{
    Null,
    Move = 1,
    Scale = 2,
    Other = 3,
}

//商品类型
public enum SHOP_ITEM_TYPE
{
    NULL = 0,
    BLACKTEA = 1,
    GREENTEA = 2,
    MILK = 3,
    COOKIES = 4,
    WATER = 5,
    ORANGE = 6,
    COFFEE = 7,
    GOLA = 8,
    GOLA2 = 9,
    CHOCOLATE = 10,
    SUGAR = 11,
    KIWIFRUIT = 12
}

public enum WATER_COLOR
{
    NULL = 0,
    WHITE = 1, 
    RED = 2,
    ORANGE = 3,
    YELLOW = 4,
    PURPLE = 5,
    PINK = 6, 
}

//1元类型
public enum MONEY_ITEM_TYPE
{
    NULL = 0,
    /// <summary>
    /// Each value equals its named amount, so casting FIVE to int yields 5, and the values are not
    /// contiguous.
    /// </summary>
    ONE = 1,
    FIVE = 5,
    TEN = 10
}

/// <summary>
/// Wraps an int array so arrays of these can be serialized, since Unity cannot serialize nested
/// arrays directly.
/// </summary>
[System.Serializable]
public class ArrayIndexes
{
    public int[] indexes;
}

public enum QuadrantLayout
{
    /// <summary>
    /// Members start at 0, so Quadrant1 casts to 0.
    /// </summary>
    Quadrant1,
    Quadrant2,
    Quadrant3,
    Quadrant4,
}

public enum FRUIT_TYPE
{
    /// <summary>
    /// There is no Null member, so the default value 0 is TOMATO.
    /// </summary>
    TOMATO,         //番茄
    MANGO,          //芒果
    BLUEBERRY,      //蓝莓
    GRAPE,          //葡萄
    COCONUT,        //椰子
    WATERMELON,     //西瓜
    PINEAPPLE,      //菠萝
    TURNIP,         //白萝卜
}

public enum UI_WINDOW{
    VendingMachine = 1,
}
