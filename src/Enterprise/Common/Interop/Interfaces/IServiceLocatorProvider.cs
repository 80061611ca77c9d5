namespace Enterprise.Common.Interop.Interfaces
{
    public interface IServiceLocatorProvider
    {
    }
}
