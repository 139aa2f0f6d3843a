/*
 * Declares a module that derives from ForwardingModule of Module and adds no members.
 */
using Ixvera.IFace.Pri2;

namespace Ixvera.Dvcprx.Dmms.PrinterBillingCounter
{
    public class Pri2Module : ForwardingModule<Module>
    {
    }
}
