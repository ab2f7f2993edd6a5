// エンジンの代役：オブジェクト・コンポーネント・トランスフォーム。
// 本物のエンジンは作り直さない。スクリプトが呼ぶメンバーだけを、呼び手から書いた素朴な代役。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

   public class Object {
      internal bool isDestroyed = false;
      public virtual string name{ get; set; } = "";

      // 破棄されたオブジェクトと null は偽（エンジンと同じ）
      public static implicit operator bool(Object obj){
         return !ReferenceEquals(obj, null) && !obj.isDestroyed;
      }

      public static bool operator ==(Object a, Object b){
         bool aLive = a;
         bool bLive = b;
         if(!aLive || !bLive){
            return aLive == bLive;
         }
         return ReferenceEquals(a, b);
      }

      public static bool operator !=(Object a, Object b){
         return !(a == b);
      }

      public override bool Equals(object other){
         return ReferenceEquals(this, other);
      }

      public override int GetHashCode(){
         return base.GetHashCode();
      }

      public override string ToString(){
         return name;
      }

      public static void Destroy(Object obj){
         if(!obj){
            return;
         }
         GameObject go = obj as GameObject;
         if(go != null){
            foreach(Transform child in new List<Transform>(go.transform.children)){
               Destroy(child.gameObject);
            }
            go.isDestroyed = true;
            foreach(Component comp in go.components){
               comp.isDestroyed = true;
            }
            if(go.transform.parent != null){
               go.transform.parent.children.Remove(go.transform);
            }
            Host.scene.Remove(go);
            return;
         }
         Component c = obj as Component;
         if(c != null && c.gameObject != null){
            c.gameObject.components.Remove(c);
         }
         obj.isDestroyed = true;
      }

      // 複製：オブジェクトごと子まで写し、内側への参照は写し先へ付け替える
      public static Object Instantiate(Object original){
         GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
         Dictionary<Object, Object> map = new Dictionary<Object, Object>();
         GameObject clone = CloneTree(src, null, map);
         foreach(KeyValuePair<Object, Object> pair in map){
            if(pair.Key is MonoBehaviour){
               CopyFields(pair.Key, pair.Value, map);
            }
         }
         clone.name = src.name + "(Clone)";
         clone.transform.position = src.transform.position;
         foreach(KeyValuePair<Object, Object> pair in map){
            if(pair.Value is Component && !(pair.Value is Transform)){
               Host.Awake((Component)pair.Value);
            }
         }
         return original is Component ? map[original] : clone;
      }

      public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
         Object obj = Instantiate(original);
         Transform t = obj is Component ? ((Component)obj).transform : ((GameObject)obj).transform;
         t.position = position;
         t.rotation = rotation;
         return obj;
      }

      public static T Instantiate<T>(T original) where T : Object{
         return (T)Instantiate((Object)original);
      }

      public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object{
         return (T)Instantiate((Object)original, position, rotation);
      }

      private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map){
         GameObject dst = new GameObject(src.name);
         dst.tag = src.tag;
         dst.layer = src.layer;
         map[src] = dst;
         map[src.transform] = dst.transform;
         dst.transform.localPosition = src.transform.localPosition;
         dst.transform.localScale = src.transform.localScale;
         dst.transform.eulerAngles = src.transform.eulerAngles;
         if(parent != null){
            dst.transform.parent = parent;
            parent.children.Add(dst.transform);
         }
         foreach(Component comp in src.components){
            if(comp is Transform){
               continue;
            }
            Component copy;
            if(comp is MonoBehaviour){
               copy = (Component)Activator.CreateInstance(comp.GetType());
            }else{
               copy = (Component)comp.CloneComponent();
            }
            copy.isDestroyed = false;
            dst.Attach(copy);
            map[comp] = copy;
         }
         foreach(Transform child in src.transform.children){
            CloneTree(child.gameObject, dst.transform, map);
         }
         return dst;
      }

      // 公開フィールドと SerializeField を写す（エンジンの直列化と同じ範囲）
      private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map){
         for(Type type = from.GetType(); type != typeof(MonoBehaviour); type = type.BaseType){
            foreach(FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
               if(!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null){
                  continue;
               }
               f.SetValue(to, Remap(f.GetValue(from), map));
            }
         }
      }

      private static object Remap(object value, Dictionary<Object, Object> map){
         Object obj = value as Object;
         if(!ReferenceEquals(obj, null) && map.ContainsKey(obj)){
            return map[obj];
         }
         IList list = value as IList;
         if(list != null && !(value is Array)){
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach(object item in list){
               copy.Add(Remap(item, map));
            }
            return copy;
         }
         if(value is Array){
            Array arr = (Array)((Array)value).Clone();
            for(int i = 0; i < arr.Length; i++){
               arr.SetValue(Remap(arr.GetValue(i), map), i);
            }
            return arr;
         }
         return value;
      }
   }

   public class GameObject : Object {
      public string tag = "Untagged";
      public int layer = 0;
      internal List<Component> components = new List<Component>();
      private Transform insTransform;

      public GameObject() : this("New Game Object"){
      }

      public GameObject(string name){
         this.name = name;
         insTransform = new Transform();
         Attach(insTransform);
         Host.scene.Add(this);
      }

      public Transform transform{
         get{ return insTransform; }
      }

      public GameObject gameObject{
         get{ return this; }
      }

      internal void Attach(Component comp){
         comp.attachedTo = this;
         components.Add(comp);
      }

      // 部品を付ける（エンジン側の操作。付けた時に Awake）
      public T AddComponent<T>() where T : Component, new(){
         T comp = new T();
         Attach(comp);
         Host.Awake(comp);
         return comp;
      }

      public T GetComponent<T>(){
         foreach(Component comp in components){
            if(comp is T){
               return (T)(object)comp;
            }
         }
         return default(T);
      }

      public bool CompareTag(string tag){
         return this.tag == tag;
      }

      public void SendMessage(string methodName){
         SendMessage(methodName, null, true);
      }

      public void SendMessage(string methodName, object value){
         SendMessage(methodName, value, false);
      }

      // 名前のメソッドを、この物の各 MonoBehaviour から（private も）呼ぶ
      private void SendMessage(string methodName, object value, bool noArg){
         bool received = false;
         foreach(Component comp in new List<Component>(components)){
            if(!(comp is MonoBehaviour)){
               continue;
            }
            for(Type type = comp.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType){
               MethodInfo method = FindReceiver(type, methodName, value, noArg);
               if(method == null){
                  continue;
               }
               received = true;
               object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { value };
               try{
                  method.Invoke(comp, args);
               }catch(TargetInvocationException e){
                  throw e.InnerException;
               }
               break;
            }
         }
         if(!received){
            Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
         }
      }

      private static MethodInfo FindReceiver(Type type, string methodName, object value, bool noArg){
         foreach(MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
            if(m.Name != methodName){
               continue;
            }
            ParameterInfo[] ps = m.GetParameters();
            if(ps.Length == 0){
               return m;
            }
            if(ps.Length == 1 && !noArg && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))){
               return m;
            }
         }
         return null;
      }

      // 名前、または "A/B" の道筋で探す
      public static GameObject Find(string name){
         string[] path = name.Trim('/').Split('/');
         foreach(GameObject go in Host.scene){
            Transform t = go.transform;
            int i = path.Length - 1;
            while(i >= 0 && t != null && t.gameObject.name == path[i]){
               t = t.parent;
               i--;
            }
            if(i < 0){
               return go;
            }
         }
         return null;
      }

      public static GameObject[] FindGameObjectsWithTag(string tag){
         return Host.scene.FindAll(go => go.tag == tag).ToArray();
      }
   }

   public class Component : Object {
      internal GameObject attachedTo;

      public GameObject gameObject{
         get{ return attachedTo; }
      }

      public Transform transform{
         get{ return attachedTo == null ? null : attachedTo.transform; }
      }

      // 部品の名前は付いている物の名前（エンジンと同じ）
      public override string name{
         get{ return attachedTo == null ? base.name : attachedTo.name; }
         set{ if(attachedTo == null){ base.name = value; }else{ attachedTo.name = value; } }
      }

      public string tag{
         get{ return attachedTo.tag; }
         set{ attachedTo.tag = value; }
      }

      public T GetComponent<T>(){
         return attachedTo.GetComponent<T>();
      }

      public bool CompareTag(string tag){
         return attachedTo.CompareTag(tag);
      }

      public void SendMessage(string methodName){
         attachedTo.SendMessage(methodName);
      }

      public void SendMessage(string methodName, object value){
         attachedTo.SendMessage(methodName, value);
      }

      internal virtual object CloneComponent(){
         return MemberwiseClone();
      }
   }

   public class Behaviour : Component {
      public bool enabled = true;
   }

   public class MonoBehaviour : Behaviour {
      internal bool started = false;
   }

   public class Transform : Component, IEnumerable {
      public Vector3 localPosition = Vector3.zero;
      public Vector3 localScale = new Vector3(1, 1, 1);
      public Vector3 eulerAngles = Vector3.zero;
      internal Transform parentTransform;
      internal List<Transform> children = new List<Transform>();

      // 親の回転と拡大は無視：世界座標 = 親の世界座標 + localPosition
      public Vector3 position{
         get{ return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
         set{ localPosition = parentTransform == null ? value : value - parentTransform.position; }
      }

      public Quaternion rotation{
         get{ return Quaternion.Euler(eulerAngles); }
         set{ eulerAngles = value.eulerAngles; }
      }

      public Vector3 forward{
         get{ return rotation * Vector3.forward; }
      }

      public Transform parent{
         get{ return parentTransform; }
         set{ SetParent(value); }
      }

      public Transform root{
         get{ return parentTransform == null ? this : parentTransform.root; }
      }

      // 世界座標を保ったまま親を替える
      public void SetParent(Transform newParent){
         Vector3 pos = position;
         if(parentTransform != null){
            parentTransform.children.Remove(this);
         }
         parentTransform = newParent;
         if(newParent != null){
            newParent.children.Add(this);
         }
         position = pos;
      }

      public Transform Find(string name){
         Transform t = this;
         foreach(string part in name.Split('/')){
            t = t.children.Find(c => c.gameObject.name == part);
            if(t == null){
               return null;
            }
         }
         return t;
      }

      public Transform FindChild(string name){
         return Find(name);
      }

      public bool IsChildOf(Transform other){
         for(Transform t = this; t != null; t = t.parentTransform){
            if(t == other){
               return true;
            }
         }
         return false;
      }

      public IEnumerator GetEnumerator(){
         return new List<Transform>(children).GetEnumerator();
      }
   }
}
