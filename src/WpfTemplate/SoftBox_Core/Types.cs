namespace WpfTemplate.SoftBox_Core
{
    /// <summary>
    /// 下载完成
    /// </summary>
    public delegate void TComplete(object sender);

    /// <summary>
    /// 检测更新的结果
    /// </summary>
    public delegate void TReturnCheckUpdate(object sender, bool isUpdate);

    /// <summary>
    /// 下载进度
    /// </summary>
    public delegate void TShowPercent(int percent);

    /// <summary>
    /// 用户登陆
    /// </summary>
    public delegate void TUserLogin();

    /// <summary>
    /// 产品按钮的状态
    /// </summary>
    public enum enmBtnSta
    {
        Normal,
        DownLoading,
        CanCountinue
    }

    /// <summary>
    /// 添加产品的方式
    /// </summary>
    public enum enmProductAddMode
    {
        Add,
        Setup,
        Countinue
    }

    /// <summary>
    /// 启动子程序的结果
    /// </summary>
    public enum StartSubStatusEnum
    {
        OK,
        FileCannotFind,
        Error
    }

    /// <summary>
    /// 用户类型
    /// </summary>
    public enum enumUserType
    {
        User,
        VIP
    }
}
