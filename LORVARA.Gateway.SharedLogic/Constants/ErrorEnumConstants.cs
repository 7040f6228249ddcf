/*
 * Defines a single compile-time integer constant, 20000, in an internal class.
 */
namespace LORVARA.Gateway.SharedLogic.Constants
{
    class ErrorEnumConstants
    {
        /// <summary>
        /// Callers compile this value in, so changing it requires rebuilding them.
        /// </summary>
        public const int ErrorEnumStart = 20000;
        
    }
}
