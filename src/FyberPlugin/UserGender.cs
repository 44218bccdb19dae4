/// <summary>
/// User gender.
/// </summary>
namespace FyberPlugin
{
    /// <summary>
    /// Ordinals follow declaration order: male 0, female 1, other 2.
    /// </summary>
    public enum UserGender
    {
        /// <summary>
        /// User gender.
        /// </summary>
        male,

        /// <summary>
        /// User gender.
        /// </summary>
        female,

        /// <summary>
        /// User gender.
        /// </summary>
        other,
    }
}
