/// <summary>
/// User Education
/// </summary>
namespace FyberPlugin
{
    /// <summary>
    /// Ordinals follow declaration order, so other is 0 and doctorate is 8. Reordering changes any
    /// number stored or passed for these values.
    /// </summary>
    public enum UserEducation
    {
        /// <summary>
        /// User Education
        /// </summary>
        other,

        /// <summary>
        /// User Education
        /// </summary>
        none,

        /// <summary>
        /// User Education
        /// </summary>
        high_school,

        /// <summary>
        /// User Education
        /// </summary>
        in_college,

        /// <summary>
        /// User Education
        /// </summary>
        some_college,

        /// <summary>
        /// User Education
        /// </summary>
        associates,

        /// <summary>
        /// User Education
        /// </summary>
        bachelors,

        /// <summary>
        /// User Education
        /// </summary>
        masters,

        /// <summary>
        /// User Education
        /// </summary>
        doctorate,
    }
}
