// エンジンの代役の、エンジン側の仕事（スクリプトは呼ばない）。
// 本物のエンジンは作り直さない：場面の物の一覧、フレーム送り、キーとマウス、
// LoadLevel と Quit の記録、Resources フォルダ、プレハブを場面から外すこと、場面の片付け。
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

   public static class Host {
      internal static List<GameObject> scene = new List<GameObject>();
      internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
      internal static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
      internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
      internal static bool mouseDown = false;
      public static Vector3 mousePosition = Vector3.zero;
      public static string loadedLevel = null;
      public static bool quitAsked = false;
      public static string resourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
      internal static bool stepping = false;
      internal static List<Object> pendingDestroy = new List<Object>();

      // 1 フレーム：まだの Start、FixedUpdate、Update の順。途中で生まれた物は次のフレームから
      public static void Step(){
         stepping = true;
         List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
         foreach(GameObject go in new List<GameObject>(scene)){
            foreach(Component comp in go.components){
               if(comp is MonoBehaviour){
                  behaviours.Add((MonoBehaviour)comp);
               }
            }
         }
         foreach(MonoBehaviour mb in behaviours){
            if(Live(mb) && !mb.started){
               mb.started = true;
               Call(mb, "Start");
            }
         }
         foreach(MonoBehaviour mb in behaviours){
            if(Live(mb)){
               Call(mb, "FixedUpdate");
            }
         }
         foreach(MonoBehaviour mb in behaviours){
            if(Live(mb)){
               Call(mb, "Update");
            }
         }
         stepping = false;
         foreach(Object obj in pendingDestroy){
            Object.Destroy(obj);
         }
         pendingDestroy.Clear();
         keysDown.Clear();
         keysUp.Clear();
         mouseDown = false;
      }

      public static void Step(int frames){
         for(int i = 0; i < frames; i++){
            Step();
         }
      }

      private static bool Live(MonoBehaviour mb){
         return mb && mb.enabled && mb.gameObject;
      }

      internal static void Awake(Component comp){
         if(comp is MonoBehaviour){
            Call(comp, "Awake");
         }
      }

      // スクリプトの例外は記録して続ける（エンジンと同じ）
      private static void Call(Component comp, string methodName){
         for(Type type = comp.GetType(); type != typeof(MonoBehaviour); type = type.BaseType){
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if(method == null){
               continue;
            }
            try{
               method.Invoke(comp, null);
            }catch(TargetInvocationException e){
               Debug.Log("Exception in " + comp.GetType().Name + "." + methodName + ": " + e.InnerException);
            }
            return;
         }
      }

      // 押した瞬間（このフレームだけ Down、離すまで Held）
      public static void Press(KeyCode key){
         keysDown.Add(key);
         keysHeld.Add(key);
      }

      public static void Release(KeyCode key){
         keysHeld.Remove(key);
         keysUp.Add(key);
      }

      public static void Click(Vector3 position){
         mousePosition = position;
         mouseDown = true;
      }

      // プレハブ：場面から外し、Find や Update の的にしない
      public static GameObject MakePrefab(GameObject go){
         scene.Remove(go);
         foreach(Transform child in go.transform){
            MakePrefab(child.gameObject);
         }
         return go;
      }

      public static void Clear(){
         foreach(GameObject go in scene){
            // Objects are only flagged as destroyed, with no OnDestroy call, which a Unity scene
            // change would make.
            go.isDestroyed = true;
         }
         scene.Clear();
         keysDown.Clear();
         keysHeld.Clear();
         keysUp.Clear();
         mouseDown = false;
         loadedLevel = null;
         quitAsked = false;
      }
   }
}
