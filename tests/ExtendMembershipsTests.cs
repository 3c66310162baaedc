using System.Windows.Forms;
using Xunit;

namespace DriverLicenseImport.Tests
{
    public class ExtendMembershipsTests
    {
        public ExtendMembershipsTests() { Db.Reset(); }

        [Fact]
        public void ListsOnlyPlansThatAreNotLifetime()
        {
            Db.Plan(1, "Monthly", "M");
            Db.Plan(2, "Lifetime", "L");
            frmExtendMemberships form = null;
            Ui.Quiet(() => { form = new frmExtendMemberships(); form.Show(); });
            Assert.Equal(new[] { "Monthly" }, Ui.Texts(Ui.Find<ListView>(form, "lstMemberships"), 0));
            form.Close();
        }
    }
}
