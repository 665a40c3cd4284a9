/*
 * Abstract base from which each channel handle derives to implement Handle.
 */
namespace Jalrano.Notice
{
    public abstract class NoticeHandleBase : IHandleBase
    {
        public abstract void Handle();
    }
}
