/// <summary>
/// APK类型: AD packages show the channel's ads, Non_AD packages show none.
/// </summary>
public enum PackageType
{
    AD,
    Non_AD
}
