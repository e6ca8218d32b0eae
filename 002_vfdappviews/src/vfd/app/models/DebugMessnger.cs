namespace vfd.app.models
{
    /// <summary>
    /// Carries debug messages to a window that can show them (the debug panel).
    /// </summary>
    public class DebugMessnger
    {
        public interface iDebugMessageInterface
        {
            void Write(string i_sOutput);
        }

        private readonly iDebugMessageInterface _target;

        public DebugMessnger(iDebugMessageInterface i_target)
        {
            _target = i_target;
        }

        public void Write(string i_sOutput)
        {
            _target.Write(i_sOutput);
        }
    }
}
