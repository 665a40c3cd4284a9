/*
 * Contract for a channel handle that performs its send when Handle is called.
 */
namespace Jalrano.Notice
{
    public interface IHandleBase
    {
         void Handle();
    }
}
