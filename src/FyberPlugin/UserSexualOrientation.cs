/// <summary>
/// User sexual orientation.
/// </summary>
namespace FyberPlugin
{
     /// <summary>
     /// unknown is a real member with value 3. An unset field defaults to straight, not unknown.
     /// </summary>
     public enum UserSexualOrientation
    {
        /// <summary>
        /// User sexual orientation.
        /// </summary>
        straight,

        /// <summary>
        /// User sexual orientation.
        /// </summary>
        bisexual,

        /// <summary>
        /// User sexual orientation.
        /// </summary>
        gay,

        /// <summary>
        /// User sexual orientation.
        /// </summary>
        unknown,
    }
}
