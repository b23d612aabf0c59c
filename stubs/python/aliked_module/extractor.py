# Stand-in for the ALIKED learned keypoint extractor (no model weights here): Shi-Tomasi corners
# scored by their min eigenvalue, each described by a blurred 16x16 patch sampled to 8x8 and
# normalised to zero mean and unit length. Same extract_into contract: writes in place, returns n.
import numpy as np
import cv2

_TO_GRAY = {3: cv2.COLOR_BGR2GRAY, 4: cv2.COLOR_BGRA2GRAY}


class AlikedFeatureExtractor:
    def extract_into(self, img, width, height, channels, pts_out, desc_out, scr_out, max_kp, desc_dim):
        a = np.frombuffer(img, dtype=np.uint8).reshape(int(height), int(width), int(channels))
        gray = cv2.cvtColor(a, _TO_GRAY[channels]) if channels in _TO_GRAY else a[:, :, 0].copy()
        corners = cv2.goodFeaturesToTrack(gray, int(max_kp), 0.01, 5, blockSize=5)
        if corners is None:
            return 0
        pts = corners.reshape(-1, 2).astype(np.float32)
        eig = cv2.cornerMinEigenVal(gray, 5)
        blur = cv2.GaussianBlur(gray, (5, 5), 1.5).astype(np.float32)
        side = int(round(np.sqrt(desc_dim)))
        desc = np.empty((len(pts), desc_dim), np.float32)
        for i, (x, y) in enumerate(pts):
            patch = cv2.resize(cv2.getRectSubPix(blur, (16, 16), (float(x), float(y))), (side, side),
                               interpolation=cv2.INTER_AREA).ravel()
            patch -= patch.mean()
            desc[i] = patch / (np.linalg.norm(patch) + 1e-6)
        n = len(pts)
        pts_out[:2 * n] = pts.ravel()
        desc_out[:n * desc_dim] = desc.ravel()
        scr_out[:n] = eig[pts[:, 1].astype(int), pts[:, 0].astype(int)]
        return n
