/*
 * Creates a fresh instance of prefabPact as a child each time the panel is enabled and destroys it
 * on disable, so each opening starts from a new copy. The back button or Escape hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIViewPact : MonoBehaviour
{
    public GameObject prefabPact;
    public Button btnBack;

    /// <summary>
    /// 字段 goPrefab 条约实例
    /// </summary>
    private GameObject goPrefab;

    private void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        PreparePanel();
    }

    private void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        ResetPanel();
    }

    private void Update()
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
            OnClickBackBtn();
    }

    /// <summary>
    /// 方法 OnClickBackBtn 返回按钮点击响应
    /// </summary>
    private void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 方法 PreparePanel 准备面板内容
    /// </summary>
    private void PreparePanel()
    {
        goPrefab = Instantiate(prefabPact, transform);
    }

    /// <summary>
    /// 方法 ResetPanel 重置面板内容
    /// </summary>
    private void ResetPanel()
    {
        // The null check covers a disable with no instance, including one already destroyed
        // elsewhere.
        if (goPrefab != null)
            Destroy(goPrefab);
    }
}
