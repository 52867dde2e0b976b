/*
 * Defines a command base class that carries a KIND tag, plus three subclasses whose constructors
 * each set Kind to the matching value, so callers can branch on Kind instead of testing the
 * runtime type.
 */
namespace RENMETEC
{
    internal class AppCommand_A : AppCommand
    {
        public AppCommand_A()
        {
            Kind = AppCommand.KIND.TYPE_A;
        }
    }

    internal class AppCommand_B : AppCommand
    {
        public AppCommand_B()
        {
            Kind = AppCommand.KIND.TYPE_B;
        }
    }

    internal class AppCommand_C : AppCommand
    {
        public AppCommand_C()
        {
            Kind = AppCommand.KIND.TYPE_C;
        }
    }

    internal class AppCommand
    {
        public KIND Kind;

        public enum KIND
        {
            TYPE_A,
            TYPE_B,
            TYPE_C,
        }
    }
}
