// エンジンの代役：物理、アニメータ、描画、音、カメラなどの部品。
// 本物のエンジンは作り直さない。スクリプトが呼ぶメンバーだけを書いた素朴な代役。
using System;
using System.Collections.Generic;

namespace UnityEngine {

   // 当たり判定は、物の世界座標を中心に各向き localScale の半分の箱
   public class Collider : Component {
      public bool enabled = true;

      /// <summary>
      /// The box comes only from position and localScale and ignores rotation and any collider size
      /// or centre. So, unlike Unity, a SphereCollider or CapsuleCollider is also tested as a box.
      /// </summary>
      internal Vector3 Min{ get{ return transform.position - HalfSize; } }
      internal Vector3 Max{ get{ return transform.position + HalfSize; } }
      private Vector3 HalfSize{ get{ return transform.localScale * 0.5f; } }
   }

   public class BoxCollider : Collider {
   }

   public class SphereCollider : Collider {
   }

   public class CapsuleCollider : Collider {
   }

   public enum ForceMode {
      Force,
      Acceleration,
      Impulse,
      VelocityChange,
   }

   // 速度だけを変える（質量 1）。代役は体を動かさない
   public class Rigidbody : Component {
      public bool isKinematic = false;
      public bool useGravity = true;
      public Vector3 velocity = Vector3.zero;

      /// <summary>
      /// Mass is taken as 1, and unlike Unity nothing here moves the body by its velocity or
      /// applies gravity.
      /// </summary>
      public void AddForce(Vector3 force, ForceMode mode){
         if(mode == ForceMode.Force || mode == ForceMode.Acceleration){
            force = force * Time.deltaTime;
         }
         velocity = velocity + force;
      }

      public void AddForce(float x, float y, float z, ForceMode mode){
         AddForce(new Vector3(x, y, z), mode);
      }

   }

   public static class Physics {
      private static IEnumerable<Collider> Colliders(int layerMask){
         foreach(GameObject go in Host.scene){
            if(((1 << go.layer) & layerMask) == 0){
               continue;
            }
            foreach(Component comp in go.components){
               Collider col = comp as Collider;
               if(col != null && col.enabled){
                  yield return col;
               }
            }
         }
      }

      public static bool CheckSphere(Vector3 position, float radius, int layerMask){
         foreach(Collider col in Colliders(layerMask)){
            Vector3 min = col.Min;
            Vector3 max = col.Max;
            Vector3 d = position - new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
            if(d.magnitude <= radius){
               return true;
            }
         }
         return false;
      }

      public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance){
         hitInfo = new RaycastHit();
         float nearest = maxDistance;
         foreach(Collider col in Colliders(~(1 << 2))){
            float dist;
            // 始点を内に含む箱には当たらない（エンジンと同じ）
            if(Slab(ray, col.Min, col.Max, out dist) && dist > 0f && dist <= nearest){
               nearest = dist;
               // Only collider is set in hitInfo, while Unity also reports point, normal and
               // distance.
               hitInfo.collider = col;
            }
         }
         return hitInfo.collider != null;
      }

      public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo){
         return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity);
      }

      private static bool Slab(Ray ray, Vector3 min, Vector3 max, out float dist){
         float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
         float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
         float[] lo = { min.x, min.y, min.z };
         float[] hi = { max.x, max.y, max.z };
         float tMin = 0f;
         float tMax = float.PositiveInfinity;
         for(int i = 0; i < 3; i++){
            if(Math.Abs(d[i]) < 1e-8f){
               if(o[i] < lo[i] || o[i] > hi[i]){
                  dist = 0f;
                  return false;
               }
               continue;
            }
            float t1 = (lo[i] - o[i]) / d[i];
            float t2 = (hi[i] - o[i]) / d[i];
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
         }
         dist = tMin;
         return tMin <= tMax;
      }
   }

   public struct AnimatorStateInfo {
      private string stateName;
      public float length;
      public float normalizedTime;

      // 代役の組み立て（エンジン側が状態を進める）
      public AnimatorStateInfo(string stateName, float length, float normalizedTime){
         this.stateName = stateName;
         this.length = length;
         this.normalizedTime = normalizedTime;
      }

      public bool IsName(string name){
         return stateName == name;
      }
   }

   // コントローラーは無い：状態はエンジン側（Play）が動かす
   public class Animator : Behaviour {
      /// <summary>
      /// SetTrigger and SetBool only record values, and normalizedTime never advances by itself,
      /// whereas Unity's Animator moves through its states on its own.
      /// </summary>
      public string currentState = "";
      public float stateLength = 1f;
      public float normalizedTime = 0f;
      public Dictionary<string, bool> triggers = new Dictionary<string, bool>();
      public Dictionary<string, bool> bools = new Dictionary<string, bool>();

      public void Play(string stateName){
         currentState = stateName;
         normalizedTime = 0f;
      }

      public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex){
         return new AnimatorStateInfo(currentState, stateLength, normalizedTime);
      }

      public void SetTrigger(string name){ triggers[name] = true; }
      public void ResetTrigger(string name){ triggers[name] = false; }
      public void SetBool(string name, bool value){ bools[name] = value; }
   }

   public class StateMachineBehaviour {
      public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){ }
      public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){ }
      public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){ }
   }

   public class Sprite : Object {
   }

   public class AudioClip : Object {
   }

   public class TextAsset : Object {
      public string text;

      public TextAsset(string text){
         this.text = text;
      }
   }

   public class Renderer : Component {
      public bool enabled = true;
   }

   public class SpriteRenderer : Renderer {
      public Sprite sprite;
      public bool flipX = false;
      private Color insColor = Color.white;

      // 描画の色は 0～1 に収まる
      public Color color{
         get{ return insColor; }
         set{ insColor = new Color(Math.Clamp(value.r, 0f, 1f), Math.Clamp(value.g, 0f, 1f), Math.Clamp(value.b, 0f, 1f), Math.Clamp(value.a, 0f, 1f)); }
      }
   }

   // 鳴らした記録だけを持つ
   public class AudioSource : Behaviour {
      public AudioClip clip;
      public bool loop = false;
      public bool isPlaying = false;
      public List<AudioClip> playedOneShots = new List<AudioClip>();

      public void Play(){ isPlaying = true; }
      public void Stop(){ isPlaying = false; }
      public void PlayOneShot(AudioClip clip){ playedOneShots.Add(clip); }
   }

   public class Canvas : Behaviour {
   }

   public class RectTransform : Component {
      public Rect rect = new Rect(0, 0, Screen.width, Screen.height);

      // アンカーを広げない矩形では、大きさそのもの
      public Vector2 sizeDelta{
         set{ rect.width = value.x; rect.height = value.y; }
      }
   }

   public class Light : Behaviour {
   }

   public class ParticleSystem : Component {
      public Color startColor = Color.white;
   }

   // 世界の 1 単位を 1 画素に写す。レイはカメラから +z 向き
   public class Camera : Behaviour {
      public static Camera main{
         get{
            foreach(GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")){
               Camera cam = go.GetComponent<Camera>();
               if(cam != null){
                  return cam;
               }
            }
            return null;
         }
      }

      public Vector3 WorldToScreenPoint(Vector3 position){
         Vector3 d = position - transform.position;
         return new Vector3(d.x + Screen.width / 2, d.y + Screen.height / 2, d.z);
      }

      public Ray ScreenPointToRay(Vector3 position){
         Vector3 p = transform.position;
         return new Ray(new Vector3(p.x + position.x - Screen.width / 2, p.y + position.y - Screen.height / 2, p.z), Vector3.forward);
      }
   }

   public static class Screen {
      /// <summary>
      /// The size is fixed at 1024 by 768, while Unity reports the real screen.
      /// </summary>
      public static int width{ get{ return 1024; } }
      public static int height{ get{ return 768; } }
   }

   public static class Resources {
      // Resources フォルダの文書を、拡張子なしの道筋で読む
      public static Object Load(string path, Type systemTypeInstance){
         string dir = System.IO.Path.GetDirectoryName(System.IO.Path.Combine(Host.resourcesPath, path));
         if(!System.IO.Directory.Exists(dir)){
            return null;
         }
         foreach(string file in System.IO.Directory.GetFiles(dir, System.IO.Path.GetFileName(path) + ".*")){
            return new TextAsset(System.IO.File.ReadAllText(file)){ name = System.IO.Path.GetFileName(path) };
         }
         return null;
      }
   }

   public static class Application {
      /// <summary>
      /// Only the name is recorded in Host.loadedLevel; unlike Unity, the current objects stay and
      /// no new scene is loaded.
      /// </summary>
      public static void LoadLevel(string name){
         Debug.Log("LoadLevel " + name);
         Host.loadedLevel = name;
      }

      public static void Quit(){
         Debug.Log("Quit");
         Host.quitAsked = true;
      }
   }

   public enum KeyCode {
      None,
      C,
      X,
      Z,
      UpArrow,
      DownArrow,
      RightArrow,
      LeftArrow,
   }

   public static class Input {
      public static Vector3 mousePosition{ get{ return Host.mousePosition; } }

      public static bool GetKey(KeyCode key){ return Host.keysHeld.Contains(key); }
      public static bool GetKeyDown(KeyCode key){ return Host.keysDown.Contains(key); }
      public static bool GetKeyUp(KeyCode key){ return Host.keysUp.Contains(key); }
      public static bool GetMouseButtonDown(int button){ return button == 0 && Host.mouseDown; }

      /// <summary>
      /// Keys give -1, 0 or 1 at once, with none of the smoothing Unity applies to keyboard axes.
      /// </summary>
      public static float GetAxis(string axisName){
         if(axisName == "Horizontal"){
            return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
         }
         if(axisName == "Vertical"){
            return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
         }
         return 0f;
      }
   }

   public static class Time {
      public static float deltaTime{ get{ return 1f / 60f; } }
   }

   public static class Random {
      private static System.Random rand = new System.Random();

      public static float Range(float min, float max){
         return min + (float)rand.NextDouble() * (max - min);
      }
   }

   public static class Debug {
      public static void Log(object message){
         Console.WriteLine(message);
      }
   }

   [AttributeUsage(AttributeTargets.Field)]
   public class SerializeField : Attribute {
   }

   [AttributeUsage(AttributeTargets.Field)]
   public class HeaderAttribute : Attribute {
      public HeaderAttribute(string header){
      }
   }
}

namespace UnityEngine.UI {

   public class Text : Behaviour {
      public string text = "";
      public Color color = Color.white;
      public int fontSize = 14;
   }

   public class Slider : Behaviour {
      public float minValue = 0f;
      public float maxValue = 1f;
      private float sliderValue = 0f;

      public float value{
         get{ return sliderValue; }
         set{ sliderValue = Math.Clamp(value, minValue, Math.Max(minValue, maxValue)); }
      }
   }

   public class ScrollRect : Behaviour {
   }
}

namespace UnityEngine.SceneManagement {

   // PlayerControl.cs の using を解決するためだけにある
   public static class SceneManager {
   }
}
