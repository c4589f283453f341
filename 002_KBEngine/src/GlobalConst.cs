//
// GlobalConst.cs
// 全局常量与枚举
//
public class GlobalConst
{
    /// 可以屏蔽(不再提示)的提示类型
    public enum eDeleayTipsType : byte
    {
        WuC = 1,            ///"我的"页引导
        RepeatOrder = 2,    ///重复下单提示
        CloseCamera = 3     ///关闭摄像头提示
    }
}

/// 名片性别: 0女 1男
public enum SexType : byte
{
    Girl = 0,
    Boy = 1
}

/// 精灵接单状态
public enum SpriteStateType : byte
{
    Off = 0,
    On = 1
}

/// 精灵等级
public enum NameCardLv : byte
{
    NAME_CARD_LV1 = 1,
    NAME_CARD_LV2 = 2,
    NAME_CARD_LV3 = 3,
    NAME_CARD_LV4 = 4
}
