/*
 * Start and stop lifecycle contract for the program's modules.
 */
namespace Com.Garnolix.Pos.Modules
{
    public interface IModuleService
    {
        void Start();
        void Stop();
    }
}
