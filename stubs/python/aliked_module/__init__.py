# Stand-in for the ALIKED keypoint model package (its learned weights can't be had here).
