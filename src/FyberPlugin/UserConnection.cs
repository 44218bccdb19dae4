/// <summary>
/// Connection type.
/// </summary>
namespace FyberPlugin
{
    /// <summary>
    /// Ordinals follow declaration order: wifi is 0 and three_g is 1, so default is wifi.
    /// </summary>
    public enum UserConnection
    {
        /// <summary>
        /// User connection
        /// </summary>
        wifi,

        /// <summary>
        /// User connection
        /// </summary>
        three_g,
    }
}
