"""Obstacle segmentation from a depth map (metres, row-major) plus the camera image.

Pixels nearer than alert_distance are grown into regions by flood fill: neighbours join while their
depth differs by less than depth_flood_fill_threshold. With edge refinement, image edges also split
regions. Regions covering at least MIN_BLOCKER_FRACTION of the frame are blockers.
"""
import numpy as np
import cv2

MIN_BLOCKER_FRACTION = 0.01
_TO_GRAY = {3: cv2.COLOR_BGR2GRAY, 4: cv2.COLOR_BGRA2GRAY}


class DepthSegmentation:
    def __init__(self, alert_distance, depth_flood_fill_threshold, use_edge_refinement):
        self.alert_distance = float(alert_distance)
        self.threshold = float(depth_flood_fill_threshold)
        self.use_edge_refinement = bool(use_edge_refinement)

    def process_frame(self, depth, image, width, height, channels, show=False):
        """Returns (distance of the nearest blocker or alert_distance when none,
        int32 region labels with 0 for no region, bool mask of blocker pixels)."""
        h, w = int(height), int(width)
        d = np.array(depth, dtype=np.float32).reshape(h, w)
        near = np.isfinite(d) & (d > 0) & (d < self.alert_distance)
        dz = np.nan_to_num(d, nan=0.0, posinf=0.0, neginf=0.0)
        # Depth steps wider than the flood-fill tolerance cut regions apart.
        cut = np.zeros((h, w), bool)
        cut[:, 1:] |= np.abs(np.diff(dz, axis=1)) >= self.threshold
        cut[1:, :] |= np.abs(np.diff(dz, axis=0)) >= self.threshold
        if self.use_edge_refinement:
            img = np.frombuffer(image, dtype=np.uint8).reshape(h, w, int(channels))
            gray = cv2.cvtColor(img, _TO_GRAY[channels]) if channels in _TO_GRAY else img[:, :, 0].copy()
            cut |= cv2.Canny(gray, 50, 150) > 0
        count, labels = cv2.connectedComponents((near & ~cut).astype(np.uint8), connectivity=4)
        areas = np.bincount(labels.ravel(), minlength=count)
        blocker_ids = [i for i in range(1, count) if areas[i] >= MIN_BLOCKER_FRACTION * h * w]
        blockers = np.isin(labels, blocker_ids)
        distance = float(np.min(d[blockers])) if blockers.any() else self.alert_distance
        return distance, labels.astype(np.int32), blockers
