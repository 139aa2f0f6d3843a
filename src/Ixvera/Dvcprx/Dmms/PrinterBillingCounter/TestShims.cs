/*
 * Supplies the module's active object through a virtual factory method that tests can override via
 * Instance.
 */
using Ixvera.Proglibs.AO;

namespace Ixvera.Dvcprx.Dmms.PrinterBillingCounter
{
    public class TestShims
    {
        public static TestShims Instance = new TestShims();
        public virtual IActiveObject CreateActiveObject()
        {
            return ActiveObjectFactory.CreateActiveObject();
        }
    }
}
