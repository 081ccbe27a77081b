/// <summary>
/// 猫咪在家具上的操作名字
/// </summary>
public enum OPName
{
    无,
    拉屎,
    洗澡,
    沉睡,
    躺床上,
    客厅沙发,
    卧室沙发,
}
