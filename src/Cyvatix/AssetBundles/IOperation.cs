/*
 * Describes an asynchronous operation: Start begins it, and the properties report its start,
 * completion, error, message and progress.
 */
namespace Cyvatix.AssetBundles
{
    /// <summary>
    /// Асинхронная операция.
    /// </summary>
    public interface IOperation
    {
        bool IsStarted { get; }

        bool IsDone { get; }

        bool IsError { get; }

        string ErrorMessage { get; }

        float Progress { get; }

        void Start();
    }
}
