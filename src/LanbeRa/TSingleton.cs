/*
 * Provides one shared instance per type. Each closed type such as TSingleton<Foo> keeps its own
 * static slot. TSingleton creates its object on the first read of Instance, TSingletonX only
 * through CreateSingleton and can drop it again, and TSingletonM only stores whatever a caller
 * assigns.
 */
using UnityEngine;
namespace LanbeRa
{
    /// <summary>
    /// 单件类Singleton
    /// 定意在Unityscript类中无法继承c#类中的泛型
    /// 所以现只定义一个T
    /// </summary>
    public class TSingleton<T> where T : class,new()
    {
        //单件静态变量
        private static T ms_instance = null;

        //得到单件对象引用
        public static T Instance
        {
            get
            {
                // Nothing is created until the first read.
                if (null == ms_instance)
                {
                    //第一次调用静态Instance时，
                    //通过ms_instance = new T();生成new出T的一个对象
                    ms_instance = new T();
                }
                return ms_instance;
            }
        }

        // 构造函数
        public TSingleton() { }
    }

    public class TSingletonX<T> where T : class, new()
    {
        public static void CreateSingleton()
        {
            // Repeated calls keep the first object. Intance returns null before this runs or after
            // DestroySingleton.
            if (null == ms_instance)
            {
                ms_instance = new T();
            }
        }
        public static void DestroySingleton()
        {
            if (ms_instance != null)
            {
                ms_instance = default(T);
            }
        }

        public static T Intance
        {
            get
            {
                return ms_instance;
            }
        }

        private static T ms_instance = default(T);
    }

    //class定义,继承MonoBehaviour
    public class TSingletonM<T> : MonoBehaviour where T : class, new()
    {
        // 单件静态变量
        private static T ms_instance = default(T);

        // 得到单件对象引用
        public static T Instance
        {
            get { return ms_instance; }
            // Overwrites any stored instance without a check.
            set { ms_instance = value; }
        }
    }
}
