/*
 * Randomizes a vehicle's look: it picks one of five texture offsets for the first material and
 * shows either the bus or the car object, mirroring that choice into two animator booleans when an
 * animator is assigned. Start randomizes once; when Pivot is set it also looks up two scene
 * objects by name and starts a coroutine that randomizes again at once and then every six seconds
 * for as long as the component runs. ChangeCar re-randomizes only when intialscreen is set.
 */
namespace MiniGames._0
{
    using System.Collections;
    using UnityEngine;

    public class CarAndBus : MonoBehaviour
    {
        [SerializeField] private Animator _animator;
        [SerializeField] private Renderer meshRender;
        [SerializeField] private GameObject bus;
        [SerializeField] private GameObject car;
        private Animation animation_Pivo1;
        private Animation animation_Pivo2;
        [SerializeField] private bool Pivot;
        Vector2[] carColors = new Vector2[]
        {
            new Vector2(0.4f, 0.1f),
            new Vector2(0.6f, 0f + 0.44f),
            new Vector2(0.8f, 0f + 0f),
            new Vector2(1f, 0f + 0f),
            new Vector2(1.2f, 0f + 0f),
        };

        private const float timeToAnimationEnd = 6f;
        [SerializeField] private bool intialscreen;

        private void Start()
        {
            RandomCar();
            if (Pivot)
            {
                animation_Pivo1 = GameObject.Find("PivoCarroDir").transform.GetComponent<Animation>();
                animation_Pivo2 = GameObject.Find("PivoCarroEsq").transform.GetComponent<Animation>();
                StartCoroutine(WaitAnimationMiniGame0End(timeToAnimationEnd));
            }
        }

        public void RandomCar()
        {
            SetCarColor();
            SetBusOrCarEnable();
        }

        public void SetCarColor()
        {
            Material material = meshRender.materials[0];
            // Random.Range with int bounds excludes the upper bound, so the index runs 0 to 4 and
            // every entry of carColors can be picked; the offset shifts which part of _MainTex
            // appears on the mesh.
            material.SetTextureOffset("_MainTex", carColors[UnityEngine.Random.Range(0, carColors.Length)]);
            meshRender.materials[0] = material;
        }

        public bool SetBusOrCarEnable()
        {
            // The roll is 0 to 3, so the bus is chosen one time in four and the car three times in
            // four; the return value is true only when the bus is shown.
            var random = UnityEngine.Random.Range(0, 4);
            if (random == 0)
            {
                // Unity's implicit bool on the Animator is false when none is assigned, so the
                // object toggling below still runs without an animator.
                if (_animator)
                {
                    _animator.SetBool("Carro", false);
                    _animator.SetBool("Busao", true);
                }
                
                bus.SetActive(true);
                car.SetActive(false);
                return true;
            }
            
            if (_animator)
            {
                _animator.SetBool("Busao", false);
                _animator.SetBool("Carro", true);
            }

            car.SetActive(true);
            bus.SetActive(false);
            return false;
        }

        /// <summary>
        /// Restarts itself after each wait instead of looping, so the first RandomCar call happens
        /// on the same frame as the one in Start.
        /// </summary>
        IEnumerator WaitAnimationMiniGame0End(float time)
        {
            RandomCar();
            yield return new WaitForSeconds(time);
            StartCoroutine(WaitAnimationMiniGame0End(time));
        }

        public void ChangeCar()
        {
            if (intialscreen)
                RandomCar();
        }
    }
}
