/// <summary>
/// The ethnicity of a person.
/// </summary>
namespace FyberPlugin
{
    /// <summary>
    /// Ordinals run asian 0 through other 8. Here other comes last, unlike UserEducation where it
    /// is 0, so numbers cannot be shared between these enums.
    /// </summary>
    public enum UserEthnicity
    {
        /// <summary>
        /// The ethnicity of a person.
        /// </summary>
        asian,

        /// <summary>
        /// The ethnicity of a person.
        /// </summary>
        black,

        /// <summary>
        /// The ethnicity of a person.
        /// </summary>
        hispanic,

        /// <summary>
        /// The ethnicity of a person.
        /// </summary>
        indian,

        /// <summary>
        /// The ethnicity of a person.
        /// </summary>
        middle_eastern,

        /// <summary>
        /// The ethnicity of a person.
        /// </summary>
        native_american,

        /// <summary>
        /// The ethnicity of a person.
        /// </summary>
        pacific_islander,

        /// <summary>
        /// The ethnicity of a person.
        /// </summary>
        white,

        /// <summary>
        /// The ethnicity of a person.
        /// </summary>
        other,
    }
}
