using UnityEngine;
using UnityEngine.EventSystems;

public class AreaPickerRoll : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Transform panelSelArea;
    public float fInertia = 0;
    private bool bPointerDown;
    private Vector3 vBegin;
    private Vector3 vEnd;
    private float dis = 0;
    private float disAdd = 0;//快速滑动时累加
    private float disDec = 0;//快速滑动时累加

    
    void Update()
    {
        if (bPointerDown)
        {
            vEnd = Input.mousePosition;
            dis = vEnd.y - vBegin.y;
            vBegin = vEnd;
            fInertia = dis / Time.deltaTime / 100;
            if (dis > 0)
            {
                disAdd += dis;
                disDec = 0;
                if (disAdd >= 50)
                {
                    AddValue();
                    disAdd = 0;
                }
            }
            else if (dis < 0)
            {
                disDec -= dis;
                disAdd = 0;
                if (disDec >= 50)
                {
                    DecValue();
                    disDec = 0;
                }
            }
        }
        else
        {
            //抬起手机 PC端不惯性
#if !UNITY_EDITOR
            if (2 <= fInertia)
            {
                disAdd += fInertia;
                disDec = 0;              
                if (disAdd >= 50)
                {
                    AddValue();
                    disAdd = 0;
                }      
            }
            else if (fInertia <= -2)
            {
                disDec -= fInertia;
                disAdd = 0;
                if (disDec >= 50)
                {
                    DecValue();
                    disDec = 0;
                }
            }
            fInertia *= 0.9f;//惯性逐帧衰减, 低于2时停下
#endif
        }
        panelSelArea.GetComponent<AreaPicker>().UpdateTime();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        vBegin = Input.mousePosition;
        bPointerDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        bPointerDown = false;
    }

    private void AddValue()
    {
        if (name == "Img_Province")
        {
            AreaPicker.iCurSelProvince++;
            AreaPicker.iCurSelCity = 0;
            GlobalTools.GetComponentInChildrenByName<AreaPickerRoll>("Img_City", panelSelArea).fInertia = 0;
        }
        else if (name == "Img_City")
        {
            AreaPicker.iCurSelCity++;
        }
    }

    private void DecValue()
    {
        if (name == "Img_Province")
        {
            AreaPicker.iCurSelProvince--;
            AreaPicker.iCurSelCity = 0;
            GlobalTools.GetComponentInChildrenByName<AreaPickerRoll>("Img_City", panelSelArea).fInertia = 0;
        }
        else if (name == "Img_City")
        {
            AreaPicker.iCurSelCity--;
        }
    }
}
