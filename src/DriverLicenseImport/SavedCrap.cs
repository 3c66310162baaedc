/*
 * Declares an internal class whose only member is an empty constructor.
 */
namespace DriverLicenseImport
{
    class SavedCrap
    {
        public SavedCrap()
        {
        }
    }
}
