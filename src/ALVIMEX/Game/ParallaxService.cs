/*
 * Scrolls background layers behind a moving camera at a reduced speed, and tiles each layer
 * horizontally so it does not run out. ParallaxService.Init creates one container per
 * ParallaxLayer, measures the layer's renderers and clones the layer into a row of four segments.
 * InitPositions then anchors every container at the camera. Each Move call offsets the containers
 * by a fraction of the camera's travel, and shifts the segments when the camera crosses into
 * another segment width.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using UnityEngine;

namespace ALVIMEX.Game {
	[System.Serializable]
	public class ParallaxLayer {
		public Transform layer;
		public float speed;
		public Vector4 bounds;
		public float boundsWidth; // длина одного сегмента
		public float boundsHeight;

		private Transform container;
		private List<GameObject> wrappedParts = new List<GameObject>();
		private Vector3 currentPosition;
		private Vector3 startPosition;
		private Camera cam;

		// поиск последней позиции, в которую мы сделали wrap 
		private int lastWrapIdx;

		public void SetContainer(Transform layerContainer) {
			container = layerContainer;
			layer.transform.parent = layerContainer;
		}

		/// <summary>
		/// Must run after SetContainer, because it moves the container. Setting cam here is what
		/// allows Move to do anything.
		/// </summary>
		public void Init(Camera camera) {
			Vector3 camPosition = camera.transform.position;
			
			// начальный позиции нужно сбросить, 
			// т.к. transform может кэшировать этот момент
			currentPosition = camPosition;
			currentPosition.z = 0;
			container.transform.position = currentPosition;
			startPosition = currentPosition;
			
			cam = camera;
		}

		public void UpdateBounds() {
			bounds = CalcBounds2D(layer);
			boundsWidth = Mathf.Abs(bounds.z - bounds.x);
			boundsHeight = Mathf.Abs(bounds.w - bounds.y);
		}

		/// <summary>
		/// Needs boundsWidth from UpdateBounds. The original layer is part zero and three clones
		/// follow it, all parented to the container.
		/// </summary>
		public void CreateWrap() {
			wrappedParts.Clear();
			wrappedParts.Add(layer.gameObject);

			GameObject layerGO = layer.gameObject;
			
			for (int i = 0; i < 3; i++) {
				GameObject layerCopy = Object.Instantiate(layerGO, Vector3.zero, Quaternion.identity);
				layerCopy.transform.parent = container;

				wrappedParts.Add(layerCopy);
			}

			Wrap(0);
		}

		/// <summary>
		/// Lays the four parts side by side, one width apart, starting one width left of idx. With
		/// a width of 20 and idx 2 they sit at local x 20, 40, 60 and 80.
		/// </summary>
		public void Wrap(int idx) {
			for (int i = 0; i < wrappedParts.Count; i++) {
				wrappedParts[i].transform.localPosition = new Vector3((boundsWidth * (i + idx - 1)), 0, 0);
			}

			lastWrapIdx = idx;
		}

		public void Reset() {
			cam = null; // пометить как не проинициализированный

			// The list includes the original layer object, so that object is destroyed as well.
			for (int i = 0; i < wrappedParts.Count; i++) {
				Object.Destroy(wrappedParts[i]);
			}

			wrappedParts.Clear();
		}

		public void Move() {
			if (cam == null) return;

			float pdif = 30f; // diff the distance on image and the distance on screen
			
			// чтобы нормально просчитать параллакс, нам нужно
			// понять, какую долю слоя составлет изображение + поля, которые и нужно ему смещать
			float imageSpeedCoef =  (pdif - speed) / pdif; // по какому коэффенту нужно вычислять смещение
			float camDiff = cam.transform.position.x - startPosition.x;
			float targetLayerDif = camDiff * imageSpeedCoef;

            // Set
            Vector3 layerPosition = startPosition;
            layerPosition.x = startPosition.x + targetLayerDif;
			container.transform.position = layerPosition;

			// Measures the container's distance from the camera, in camera space, in whole segment
			// widths. A width of 20 and a distance of 45 give index 2. Abs makes travel to the
			// left and to the right produce the same index.
			int wrapPartIndex = Mathf.FloorToInt(Mathf.Abs(cam.transform.InverseTransformPoint(container.transform.position).x / boundsWidth));

			if (wrapPartIndex != lastWrapIdx) {
				Wrap(wrapPartIndex);
			}
		}



		/// <summary>
		/// Combines the world-space renderer extents of target's direct children and converts them
		/// into target's local space as (minX, minY, maxX, maxY). Every child needs a Renderer.
		/// </summary>
		public static Vector4 CalcBounds2D(Transform target) {
			// X min and max, Y min and max, Z 0
			float minX = float.MaxValue;
			float minY = float.MaxValue;
			float maxX = float.MinValue;
			float maxY = float.MinValue;

			foreach (Transform child in target) {
				Bounds bounds = child.GetComponent<Renderer>().bounds;
				if (minX > bounds.min.x) minX = bounds.min.x;
				if (maxX < bounds.max.x) maxX = bounds.max.x;
				if (minY > bounds.min.y) minY = bounds.min.y;
				if (maxY < bounds.max.y) maxY = bounds.max.y;
			}

			Vector3 minPoint = target.InverseTransformPoint(new Vector3(minX, minY, 0));
			Vector3 maxPoint = target.InverseTransformPoint(new Vector3(maxX, maxY, 0));
			return new Vector4(minPoint.x, minPoint.y, maxPoint.x, maxPoint.y);
		}


		/// <summary>
		/// Expects the same packing as CalcBounds2D and draws it as a flat wire box.
		/// </summary>
		public static void GizmosDrawBounds(Vector4 bounds) {
			float minX = bounds.x;
			float minY = bounds.y;
			float maxX = bounds.z;
			float maxY = bounds.w;

			Vector3 size = new Vector3(Mathf.Abs(maxX - minX), Mathf.Abs(maxY - minY), 0);
			Vector3 center = new Vector3(minX + size.x / 2, minY + size.y / 2, 0);

			Gizmos.DrawWireCube(center, size);
		}
	}

	public class ParallaxService : MonoBehaviour {

        public Transform container;
        public List<ParallaxLayer> layers;

        /// <summary>
        /// Keeps containers and clones from being built more than once per component.
        /// </summary>
        private bool IsInit;

		[Inject]
		public GameCamera gameCamera { get; set; }

		public void Init() {
			if (!IsInit) {
                for (int i = 0; i < layers.Count; i++) {
                    GameObject go = new GameObject("Layer" + i);
					go.transform.parent = container;
					layers[i].SetContainer(go.transform);
                    layers[i].UpdateBounds();
					layers[i].CreateWrap();
                }
                IsInit = true;
            }
		}

        /// <summary>
        /// Call after Init, because each layer's Init positions the container that Init created.
        /// </summary>
        public void InitPositions() {
            for (int i = 0; i < layers.Count; i++) {
                layers[i].Init(gameCamera.cam);
            }
        }

        public void Move() {
            for (int i = 0; i < layers.Count; i++) {
                layers[i].Move();
            }
        }
	}
}
