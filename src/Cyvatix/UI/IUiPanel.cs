namespace Cyvatix.UI
{
    /// <summary>
    /// Панель интерфейса.
    /// </summary>
    public interface IUiPanel
    {
    }
}
