/*
 * A shared Init method that several UI service interfaces inherit.
 */
namespace ZalteVel.Services.UI.Interface
{
    interface IBaseUIService
    {
        void Init();
    }
}
