namespace NetMassUpdate
{
    /// <summary>
    /// 界面语言，即 Config.ini 中 [LANGUAGE] CurLanguage 的取值
    /// </summary>
    public enum SysLanage
    {
        Chinese = 0,
        English = 1
    }
}
