namespace Elrivio.Play
{
    public class DownLoadManager { }
}
