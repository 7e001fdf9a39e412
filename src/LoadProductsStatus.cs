//商品列表加载状态
public enum LoadProductsStatus
{
    /// <summary>
    /// Starts at notStart as 0, and the last state, loadFailed, is 3.
    /// </summary>
    notStart = 0,
    loading,
    loadSuccess,
    loadFailed
}
