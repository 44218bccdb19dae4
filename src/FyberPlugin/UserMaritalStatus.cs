/// <summary>
/// User marital status.
/// </summary>

namespace FyberPlugin
{
    /// <summary>
    /// Ordinals run single 0 through engaged 4. New values go at the end to keep existing numbers.
    /// </summary>
    public enum UserMaritalStatus
    {
        /// <summary>
        /// User marital status.
        /// </summary>
        single,

        /// <summary>
        /// User marital status.
        /// </summary>
        relationship,

        /// <summary>
        /// User marital status.
        /// </summary>
        married,

        /// <summary>
        /// User marital status.
        /// </summary>
        divorced,

        /// <summary>
        /// User marital status.
        /// </summary>
        engaged,
    }
}
