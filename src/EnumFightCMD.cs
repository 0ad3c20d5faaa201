/// <summary>
/// 游戏核心逻辑指令
/// </summary>
public enum EnumFightCMD
{
    PlayEggAnimation,
}
